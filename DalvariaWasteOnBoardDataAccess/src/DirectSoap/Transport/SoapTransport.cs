/*
 * Carries out the device calls over SOAP by passing each one to the shared Transport helpers,
 * together with the single stored server URL. Authentication, message exchange, sticky notes,
 * feedback and the three reports each map to one Transport call. The extra device information
 * given to AuthenticateIosDevice is not passed on.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM;
using Dalvaria.WasteOnBoard.Model.Login;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.DataAccess.MomServer;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport
{
	/// <summary>
	/// Only the server URL is kept; every report goes to that one address.
	/// </summary>
	[Serializable]
	class SoapTransport : ITransport
	{
		#region Fields

		private String m_serverUrl;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// The URL is stored without checks.
		/// </summary>
		public SoapTransport(String serverUrl)
		{
			m_serverUrl = serverUrl;
		}

		#endregion

		#region ITransport Members

		public IosSessionInformation AuthenticateIosDevice(IosDeviceInformation deviceInformation, DeviceInformation extraDeviceInformation)
		{
			return Transport.AuthenticateIosDevice(m_serverUrl, deviceInformation);
		}

		/// <summary>
		/// Without a second request each answer comes with the next exchange.
		/// </summary>
		public List<DcsMessage> SendAndWait(String sessionKey, IList<DcsMessage> inMessages, IList<int> expectedResponse)
		{
			// The poll count comes from RestTransport's default, so here it is always 10 and
			// cannot be set per instance.
			return Transport.SendAndWait(m_serverUrl, sessionKey, inMessages, expectedResponse, RestTransport.PollCountDefault);
		}

		public Task<List<StickyNote>> ReceiveStickyNotes(string deviceId)
		{
			return Transport.ReceiveStickyNotes(m_serverUrl, deviceId);
		}

		public void ReportLog(String deviceId, DateTime startTime, DateTime endTime)
		{
			// The three report methods differ only in the time window and the two flags: log sends
			// (false, true), error sends no window with (true, false), and both send (true, true).
			Transport.RegisterErrorsAndLog(m_serverUrl, deviceId, startTime, endTime, false, true);
		}

		public void ReportError(string deviceId)
		{
			Transport.RegisterErrorsAndLog(m_serverUrl, deviceId, null, null, true, false);
		}

		public void ReportAppFeedback(string deviceId, string comment, FeedbackRating rating)
		{
			// The rating arrives already as a FeedbackRating, so no value-out-of-max conversion
			// happens here.
			Transport.RegisterFeedback(m_serverUrl, deviceId, comment, rating);
		}

		public void ReportErrorsAndLog(String deviceId, DateTime startTime, DateTime endTime)
		{
			Transport.RegisterErrorsAndLog(m_serverUrl, deviceId, startTime, endTime, true, true);
		}

		#endregion
	}
}
