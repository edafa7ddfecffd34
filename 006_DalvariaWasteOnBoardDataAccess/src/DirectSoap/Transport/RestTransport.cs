using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM;
using Dalvaria.WasteOnBoard.Model.Login;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.DataAccess.MomServer;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport
{
	[Serializable]
	class RestTransport : ITransport
	{
		/// <summary>
		/// Default poll count for ordinary requests.
		/// </summary>
		public const int PollCountDefault = 10;
		/// <summary>
		/// Larger count used for device login.
		/// </summary>
		public const int PollCountLogin = 30;
		/// <summary>
		/// Largest count, used for the message server login.
		/// </summary>
		public const int PollCountMomServerLogin = 120;

		/// <summary>
		/// Shared by all instances, together with the pending acknowledgement set.
		/// </summary>
		private static readonly Object m_syncRoot = new Object();
		private const string LogSource = "RestTransport";
		/// <summary>
		/// Static, so pending acknowledgements are shared across every RestTransport in the
		/// process.
		/// </summary>
		private static readonly HashSet<string> m_pendingAcks = new HashSet<string>();

		private String m_authenticateUrl;
		private String m_requestUrl;

		/// <summary>
		/// Authentication and requests use separate URLs; pollCount falls back to PollCountDefault.
		/// </summary>
		public RestTransport(string authenticateUrl, string requestUrl, int pollCount = PollCountDefault)
		{
			m_authenticateUrl = authenticateUrl;
			m_requestUrl = requestUrl;
			PollCount = pollCount;
		}

		public int PollCount { get; set; }

		public IosSessionInformation AuthenticateIosDevice(IosDeviceInformation deviceInformation, DeviceInformation extraDeviceInformation)
		{
			return Transport.PostObject<IosSessionInformation>(m_authenticateUrl, deviceInformation);
		}

		public List<DcsMessage> SendAndWait(String sessionKey, IList<DcsMessage> inMessages, IList<int> expectedResponse)
		{
			return Transport.SendAndWait(m_requestUrl, sessionKey, inMessages, expectedResponse, PollCount);
		}

		/// <summary>
		/// Asked of the same REST adapter as the log-on, under the adapter method for sticky alerts.
		/// </summary>
		public Task<List<StickyNote>> ReceiveStickyNotes(string deviceId)
		{
			var url = new UriBuilder(new Uri(m_authenticateUrl)) { Query = "p=cmom.retrievestickyalerts" }.Uri.ToString();
			return Transport.ReceiveStickyNotes(() => Transport.PostObject<StickyAlert[]>(url, deviceId));
		}

		public void ReportLog(String deviceId, DateTime startTime, DateTime endTime)
		{
		}

		public void ReportError(String deviceId)
		{
		}

		public void ReportAppFeedback(string deviceId, string comment, int value, int max)
		{
		}

		public void ReportAppFeedback(string deviceId, string comment, FeedbackRating rating)
		{
		}

		public void ReportErrorsAndLog(String deviceId, DateTime startTime, DateTime endTime)
		{
		}
	}
}
