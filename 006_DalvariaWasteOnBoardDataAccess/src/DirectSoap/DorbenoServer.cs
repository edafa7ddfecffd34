using System;
using System.Collections.Generic;
using System.Timers;
using ICSharpCode.SharpZipLib.Zip;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Feedback;
using System.Net;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// For communication with server
	/// </summary>
	[Serializable]
	internal class DorbenoServer
	{
		/// <summary>
		/// Serializes connect and disconnect operations on the shared transport.
		/// </summary>
		private object m_connLock;
		private ITransport m_transport;
		private string m_serverUrl;
		/// <summary>
		/// Counts poll cycles, so polling can be paced against the connection timer.
		/// </summary>
		private int m_pollCount;

		/// <summary>
		/// Attachments go to a separate image-manager endpoint, not the main server URL.
		/// </summary>
		private string m_serverUrlImageMgr;

		private int m_requestTimeout;
		/// <summary>
		/// Upper limit for an attachment upload, set from configuration.
		/// </summary>
		private int m_maxAttachmentFileSize;
		public string ServerUrlImageMgr
		{
			get
			{
				return m_serverUrlImageMgr;
			}
		}

		public int RequestTimeout
		{
			set
			{
				
			}
		}

		#region event MessageAvailable
		/// <summary>
		/// Raised when incoming messages are waiting to be processed.
		/// </summary>
		public event EventHandler MessageAvailable;

		protected virtual void OnMessageAvailable(EventArgs e)
		{
			
		}
		#endregion

		#region event ConnectionStatusChanged

		/// <summary>
		/// Raised whenever the link to the server goes up or down.
		/// </summary>
		public event EventHandler ConnectionStatusChanged;

		protected virtual void OnConnectionStatusChanged(EventArgs e)
		{
			
		}
		#endregion

		public string Url
		{
			set
			{
				
			}
		}

		public void Disconnect()
		{
			
		}

		private void AttachQueryString(HttpWebRequest req, string query)
		{
			
		}

		private static readonly string LogSource = null;

		public int MaxAttachmentFileSize
		{
			set
			{
				
			}
		}

		/// <summary>
		/// Sends the attachment files of the given messages to the image manager.
		/// </summary>
		private void UploadFileToImageManager(List<DcsMessage> messages)
		{
			
		}

		public void RefreshFleetInfo(Session session)
		{
			
		}

		public void ReportError(string deviceId)
		{
		}

		public void ReportLog(string deviceId, DateTime startTime, DateTime endTime)
		{
		}

		/// <summary>
		/// Sends error reports and logs together for the same time window.
		/// </summary>
		public void ReportErrorsAndLogs(string deviceId, DateTime startTime, DateTime endTime)
		{
		}

		public void StartCommunication(string sessionKey)
		{
		}

		public void SendFeedbackApp(string deviceId, string comment, FeedbackRating rating)
		{
		}

		/// <summary>
		/// Timer callbacks; they run on a timer thread, not the UI thread.
		/// </summary>
		private void m_connectionTimer_Elapsed(object s, EventArgs e)
		{
			
		}

		private void m_pollTimer_Elapsed(object s, EventArgs e)
		{
			
		}
	}
}
