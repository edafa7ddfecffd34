/*
 * Internal contract for calls to the back office. It covers logging an iOS device on, exchanging
 * DCS messages under a session key, uploading a device's errors, log and feedback, and fetching
 * its sticky notes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.DataAccess.MomServer;
using Dalvaria.WasteOnBoard.Model.Login;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport
{
    internal interface ITransport
    {
        IosSessionInformation AuthenticateIosDevice(IosDeviceInformation deviceInformation, DeviceInformation extraDeviceInformation);
        /// <summary>
        /// expectedResponse holds the MessageType numbers the caller is waiting for, and the
        /// returned list holds the messages received.
        /// </summary>
        List<DcsMessage> SendAndWait(String sessionKey, IList<DcsMessage> inMessages, IList<int> expectedResponse);

        /// <summary>
        /// The error entries of the device's log store.
        /// </summary>
        void ReportError(string deviceId);
        /// <summary>
        /// The log store's entries made between the two times.
        /// </summary>
        void ReportLog(string deviceId, DateTime startTime, DateTime endTime);
        void ReportErrorsAndLog(string deviceId, DateTime startTime, DateTime endTime);
        void ReportAppFeedback(string deviceId, String comment, FeedbackRating rating);
        /// <summary>
        /// This is the only asynchronous member, so callers await the list rather than blocking.
        /// </summary>
        Task<List<StickyNote>> ReceiveStickyNotes(string deviceId);
    }
}
