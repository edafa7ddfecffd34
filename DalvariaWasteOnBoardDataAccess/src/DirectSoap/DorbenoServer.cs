using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using ICSharpCode.SharpZipLib.Zip;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Feedback;
using Dalvaria.WasteOnBoard.Model.Config;
using IosDeviceInformation = Dalvaria.WasteOnBoard.DataAccess.MomServer.IosDeviceInformation;
using IosSessionInformation = Dalvaria.WasteOnBoard.DataAccess.MomServer.IosSessionInformation;
using System.Net;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// For communication with server
	/// </summary>
	[Serializable]
	internal class DorbenoServer
	{
		/// <summary>
		/// Serializes connect and disconnect operations on the shared transport; made again after a
		/// restore.
		/// </summary>
		[NonSerialized]
		private object m_connLock;
		/// <summary>
		/// Reports the connection's state every ConnectionInterval ms while the session communicates.
		/// </summary>
		[NonSerialized]
		private Timer m_connectionTimer;
		private const double ConnectionInterval = 2000;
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
				m_requestTimeout = value;
			}
		}

		/// <summary>
		/// The back office the server type selects: the message server's transport for a MOM
		/// server, else (Conventional) its REST adapter at the server URL.
		/// </summary>
		public ServerType ServerType { get; set; }

		/// <summary>
		/// The key of the device's session on the back office, given by the device authentication.
		/// </summary>
		public string SessionKey { get; set; }

		private object ConnLock
		{
			get { return m_connLock ?? (m_connLock = new object()); }
		}

		private ITransport Transport
		{
			get
			{
				lock (ConnLock)
				{
					if (m_transport == null)
						m_transport = ServerType == ServerType.Mom
							? (ITransport)new DirectMOM.Transport.MomServerTransport(m_serverUrl, RestTransport.PollCountMomServerLogin)
							: DirectSoap.Transport.Transport.CreateConventional(m_serverUrl, RestTransport.PollCountLogin);
					return m_transport;
				}
			}
		}

		/// <summary>
		/// Whether the last exchange with the back office went through.
		/// </summary>
		public OnlineState OnlineState { get; private set; }

		/// <summary>
		/// Authenticates the device; the answer holds the session key (or why there is none) and
		/// the upgrade the back office offers.
		/// </summary>
		public IosSessionInformation Authenticate(IosDeviceInformation device)
		{
			return Exchange(() => Transport.AuthenticateIosDevice(device, null));
		}

		/// <summary>
		/// Sends the messages under the session key and returns what the back office answered,
		/// waiting for one of the expected numbers when any is given.
		/// </summary>
		public List<DcsMessage> SendAndWait(IList<DcsMessage> messages, IList<int> expected)
		{
			var answer = Exchange(() => Transport.SendAndWait(SessionKey, messages, expected));
			if (answer.Count > 0)
				OnMessageAvailable(EventArgs.Empty);
			return answer;
		}

		public System.Threading.Tasks.Task<List<Model.Login.StickyNote>> ReceiveStickyNotes(string deviceId)
		{
			return Transport.ReceiveStickyNotes(deviceId);
		}

		/// <summary>
		/// Runs one exchange; the online state follows how it went and a change is told.
		/// </summary>
		private T Exchange<T>(Func<T> exchange)
		{
			try
			{
				var answer = exchange();
				SetOnlineState(OnlineState.Online);
				return answer;
			}
			catch (Exception)
			{
				SetOnlineState(OnlineState.Offline);
				throw;
			}
		}

		private void SetOnlineState(OnlineState state)
		{
			if (OnlineState == state)
				return;
			OnlineState = state;
			OnConnectionStatusChanged(EventArgs.Empty);
		}

		#region event MessageAvailable
		/// <summary>
		/// Raised when incoming messages are waiting to be processed.
		/// </summary>
		public event EventHandler MessageAvailable;

		protected virtual void OnMessageAvailable(EventArgs e)
		{
			MessageAvailable?.Invoke(this, e);
		}
		#endregion

		#region event ConnectionStatusChanged

		/// <summary>
		/// Raised whenever the link to the server goes up or down, and at each tick of the connection
		/// timer with the state the last exchange left.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler ConnectionStatusChanged;

		protected virtual void OnConnectionStatusChanged(EventArgs e)
		{
			ConnectionStatusChanged?.Invoke(this, e);
		}
		#endregion

		/// <summary>
		/// The server URL; the transport is made for it when next used.
		/// </summary>
		public string Url
		{
			set
			{
				lock (ConnLock)
				{
					m_serverUrl = value;
					m_transport = null;
				}
			}
		}

		/// <summary>
		/// Closes the connection the transport holds; the next exchange opens it again.
		/// </summary>
		public void Disconnect()
		{
			lock (ConnLock)
			{
				m_connectionTimer?.Stop();
				(m_transport as IDisposable)?.Dispose();
				m_transport = null;
			}
			SetOnlineState(OnlineState.Offline);
		}

		private void AttachQueryString(HttpWebRequest req, string query)
		{
			
		}

		private static readonly string LogSource = null;

		public int MaxAttachmentFileSize
		{
			set
			{
				m_maxAttachmentFileSize = value;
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
			Exchange(() => { Transport.ReportError(deviceId); return true; });
		}

		public void ReportLog(string deviceId, DateTime startTime, DateTime endTime)
		{
			Exchange(() => { Transport.ReportLog(deviceId, startTime, endTime); return true; });
		}

		/// <summary>
		/// Sends error reports and logs together for the same time window.
		/// </summary>
		public void ReportErrorsAndLogs(string deviceId, DateTime startTime, DateTime endTime)
		{
			Exchange(() => { Transport.ReportErrorsAndLog(deviceId, startTime, endTime); return true; });
		}

		/// <summary>
		/// The entries of the app's log store of the given levels (all when none are given) made
		/// between the two times (any time when not given), oldest first.
		/// </summary>
		internal static List<LogItem> LogEntries(DateTime? startTime, DateTime? endTime, params LogItem.LogLevel[] levels)
		{
			if (levels.Length == 0)
				levels = (LogItem.LogLevel[])Enum.GetValues(typeof(LogItem.LogLevel));
			return LogSQLiteDatabaseHelper.Default.GetData<LogItem>(item => true, levels, startTime ?? DateTime.MinValue, endTime ?? DateTime.MaxValue).Result
				.OrderBy(item => item.Id).ToList();
		}

		/// <summary>
		/// The zipped log file: one text file per name, a line an entry (as the log store's text files
		/// write them).
		/// </summary>
		internal static byte[] ZipLogFiles(IDictionary<string, List<LogItem>> files)
		{
			var zipped = new System.IO.MemoryStream();
			using (var zip = new ZipOutputStream(zipped))
			{
				foreach (var file in files)
				{
					zip.PutNextEntry(new ZipEntry(file.Key));
					var lines = file.Value.Select(log => string.Format(Logger.LogTextFormat, log.Level, log.LogTimeStamp, log.Source, log.Message, log.StackTrace) + Environment.NewLine);
					var bytes = System.Text.Encoding.UTF8.GetBytes(string.Concat(lines));
					zip.Write(bytes, 0, bytes.Length);
					zip.CloseEntry();
				}
			}
			return zipped.ToArray();
		}

		/// <summary>
		/// Takes the session key; a message server's transport opens its connection with it.
		/// </summary>
		public void StartCommunication(string sessionKey)
		{
			SessionKey = sessionKey;
			(Transport as DirectMOM.Transport.MomServerTransport)?.Connect(sessionKey);
			lock (ConnLock)
			{
				if (m_connectionTimer == null)
				{
					m_connectionTimer = new Timer(ConnectionInterval);
					m_connectionTimer.Elapsed += m_connectionTimer_Elapsed;
				}
				m_connectionTimer.Start();
			}
		}

		public void SendFeedbackApp(string deviceId, string comment, FeedbackRating rating)
		{
			Exchange(() => { Transport.ReportAppFeedback(deviceId, comment, ToMomRating(rating)); return true; });
		}

		/// <summary>
		/// The message server rates the app positive (4 or 5 stars), neutral (3, or none) or negative.
		/// </summary>
		internal static MomServer.FeedbackRating ToMomRating(FeedbackRating rating)
		{
			return rating >= FeedbackRating.Good ? MomServer.FeedbackRating.Positive
				: rating == FeedbackRating.Mediocre || rating == FeedbackRating.Invalid ? MomServer.FeedbackRating.Neutral
				: MomServer.FeedbackRating.Negative;
		}

		/// <summary>
		/// Timer callbacks; they run on a timer thread, not the UI thread.
		/// </summary>
		private void m_connectionTimer_Elapsed(object s, EventArgs e)
		{
			OnConnectionStatusChanged(EventArgs.Empty);
		}

		private void m_pollTimer_Elapsed(object s, EventArgs e)
		{
			
		}
	}
}
