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
        /// The session key comes from the session returned by AuthenticateIosDevice.
        /// </summary>
        List<DcsMessage> SendAndWait(String sessionKey, IList<DcsMessage> inMessages, IList<int> expectedResponse);

        void ReportError(string deviceId);
        void ReportAppFeedback(string deviceId, String comment, FeedbackRating rating);
        /// <summary>
        /// The only asynchronous member; the others block the caller.
        /// </summary>
        Task<List<StickyNote>> ReceiveStickyNotes(string deviceId);
    }
}
