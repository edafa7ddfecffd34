using System;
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

		public void ReportLog(String deviceId, DateTime startTime, DateTime endTime)
		{
		}

		public void ReportError(string deviceId)
		{
		}

		public void ReportAppFeedback(string deviceId, string comment, FeedbackRating rating)
		{
		}

		public void ReportErrorsAndLog(String deviceId, DateTime startTime, DateTime endTime)
		{
		}

		#endregion
	}
}
