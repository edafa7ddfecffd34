using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Dalvaria.WasteOnBoard.DataAccess.DirectMOM;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM.Transport;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport;
using Dalvaria.WasteOnBoard.DataAccess.MomServer;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Login;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectMOM.Transport
{
	/// <summary>
	/// Serializable so it can be persisted; runtime connection state is rebuilt through Initialize.
	/// </summary>
	[Serializable]
	public class MomServerTransport : ITransport, IDisposable
	{
		const string LogSource = "MomServerTransport";
		const int DefaultLogSize = 100;

		// ReSharper disable once InconsistentNaming
		private static readonly object m_syncRoot = new object();

		public const string DefaultServerUrl = "https://mom.example/";

		private bool m_disposed;

		public Model.OnlineState IsOnline { get; private set; }

		public string ServerUrl { get; private set; }

		public string WsUrl { get; private set; }

		public int PollCount { set; private get; }

		/// <summary>
		/// The event's backing field is not serialized, so subscribers are not carried over and
		/// must subscribe again after deserialization.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler MessageAvailable;

		protected virtual void OnMessageAvailable(EventArgs e)
		{
			// Copies the delegate first, so a subscriber removed on another thread between the
			// check and the call cannot cause a null invocation.
			var handler = this.MessageAvailable;
			if (handler != null)
				handler(this, e);
		}

		[NonSerialized]
		AutoResetEvent m_messageEvent;

		[NonSerialized]
		bool m_polling;

		[field: NonSerialized]
		public event EventHandler ConnectionStateChanged;

		protected virtual void OnConnectionStateChanged(EventArgs e)
		{
			// Copied into a local so the null check and the call see the same delegate.
			var ev = this.ConnectionStateChanged;
			if (ev != null)
				ev(this, e);
		}

		/// <summary>
		/// Parameterless constructor, kept private so callers cannot create a transport without a
		/// server URL.
		/// </summary>
		private MomServerTransport()
		{
		}

		public MomServerTransport(string serverUrl, int pollCount)
		{
			// A null URL is rejected here, because it would otherwise become the derived service
			// URL without any error.
			if (serverUrl == null)
				throw new ArgumentNullException("serverUrl");
			ServerUrl = serverUrl;
			WsUrl = serverUrl.TrimEnd('/') + "/service/MomApi";
			PollCount = pollCount;
			m_sendQueue = new SendQueue();
			m_queue = new List<DcsMessage>();

			Initialize();
		}

		/// <summary>
		/// Runs after binary deserialization, because the events, the message event, the polling
		/// flag and the connection are marked non-serialized and come back unset.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			Initialize();
		}

		[NonSerialized]
		MomConnection m_connection;

		/// <summary>
		/// The session key of the connection, and the one the server refused (its session expired).
		/// </summary>
		[NonSerialized]
		string m_connectionKey, m_expiredKey;

		/// <summary>
		/// Opens the websocket of this session on the server (http becomes ws, https wss), closing
		/// the one of another session key; the messages queued meanwhile go out once it is open.
		/// An expired key opens none.
		/// </summary>
		public void Connect(string sessionKey)
		{
			lock (m_syncRoot)
			{
				if (m_connection != null && m_connectionKey == sessionKey || sessionKey == m_expiredKey)
					return;
				CloseConnection();
				m_connectionKey = sessionKey;
				m_connection = new MomConnection("ws" + ServerUrl.Substring(ServerUrl.IndexOf(':')) + "?session=" + Uri.EscapeDataString(sessionKey));
				m_connection.DataError += Connection_DataError;
				m_connection.ConnectionStateChanged += Connection_ConnectionStateChanged;
				m_connection.MessagesReceived += Connection_MessagesReceived;
				IsOnline = Model.OnlineState.Connecting;
			}
			m_connection.Open();
		}

		private void CloseConnection()
		{
			// Unhooks every handler before closing, so a closing connection can no longer call
			// back into this transport, and clears the field so a second call does nothing.
			if (m_connection != null)
			{
				m_connection.DataError -= Connection_DataError;
				m_connection.ConnectionStateChanged -= Connection_ConnectionStateChanged;
				m_connection.MessagesReceived -= Connection_MessagesReceived;
				m_connection.Close();
				m_connection = null;
			}
		}

		private async void Connection_DataError(object sender, EventArgs e)
		{
			Logger.Connection(LogSource, ((ErrorEventArgs)e).GetException(), "websocket");
			await Task.Yield();
			CloseConnection();
			IsOnline = Model.OnlineState.Offline;
			OnConnectionStateChanged(e);
		}

		/// <summary>
		/// A close by the server for a policy violation is its refusal of the session (an unknown or
		/// expired key): the session has expired, and the next exchange under that key says so.
		/// </summary>
		private void Connection_ConnectionStateChanged(object sender, EventArgs e)
		{
			var closed = e as MomEndpointClosedEventArgs;
			if (closed != null && closed.Code == Square.SocketRocket.StatusCode.PolicyViolation)
				m_expiredKey = m_connectionKey;
			var connection = (MomConnection)sender;
			IsOnline = connection.IsConnected ? Model.OnlineState.Online : Model.OnlineState.Offline;
			// A closed connection is let go; the next exchange opens a new one.
			if (!connection.IsConnected)
				lock (m_syncRoot)
					CloseConnection();
			OnConnectionStateChanged(e);
			if (connection.IsConnected)
				SendQueued();
		}

		/// <summary>
		/// Each text is one DCS message as a JSON object, or the messages of one answer as an array of
		/// them, taken in together; a number no class implements is logged and dropped.
		/// </summary>
		private void Connection_MessagesReceived(object sender, MessagesEventArgs e)
		{
			var received = new List<DcsMessage>();
			foreach (var text in e.Messages)
			{
				var token = JToken.ReadFrom(new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None });
				foreach (var item in token is JArray ? token.Children().ToList() : new List<JToken> { token })
				{
					var message = DcsMessageTypeManager.CreateMessage((int?)item["MESSAGE_TYPE"] ?? 0) as DirectSoap.Messages.IJsonSerializable;
					if (message == null)
					{
						Logger.DataError(LogSource, "unknown message: " + item.ToString(Formatting.None));
						continue;
					}
					using (var reader = new JsonTextReader(new StringReader(item.ToString(Formatting.None))))
						message.ReadJson(reader);
					received.Add((DcsMessage)message);
				}
			}
			lock (m_syncRoot)
				m_queue.AddRange(received);
			m_messageEvent.Set();
			OnMessageAvailable(EventArgs.Empty);
		}

		private void SendQueued()
		{
			DcsMessage message;
			while (m_connection != null && m_connection.IsConnected && m_sendQueue.TryDequeue(out message))
			{
				m_connection.Send(MomMessage.ToJson(message));
			}
		}

		public IosSessionInformation AuthenticateIosDevice(IosDeviceInformation deviceInformation, DeviceInformation extraDeviceInformation)
		{
			return DirectSoap.Transport.Transport.AuthenticateIosDevice(WsUrl, deviceInformation);
		}

		/// <summary>
		/// Waits up to PollCount seconds for an answer of one of the expected numbers; returns
		/// every message received meanwhile. With no number expected it returns at once what has come.
		/// </summary>
		public List<DcsMessage> SendAndWait(string sessionKey, IList<DcsMessage> inMessages, IList<int> expectedResponse)
		{
			if (sessionKey == m_expiredKey)
				throw new SessionExpiredException();
			foreach (var message in inMessages)
				m_sendQueue.Enqueue(message);
			Connect(sessionKey);
			SendQueued();
			var received = new List<DcsMessage>();
			if (expectedResponse.Count == 0)
				lock (m_syncRoot)
				{
					received.AddRange(m_queue);
					m_queue.Clear();
					return received;
				}
			for (int poll = 0; poll < PollCount && !received.Any(m => expectedResponse.Contains(m.MessageType)); poll++)
			{
				m_messageEvent.WaitOne(1000);
				lock (m_syncRoot)
				{
					received.AddRange(m_queue);
					m_queue.Clear();
				}
			}
			return received;
		}

		public Task<List<StickyNote>> ReceiveStickyNotes(string deviceId)
		{
			return DirectSoap.Transport.Transport.ReceiveStickyNotes(WsUrl, deviceId);
		}

		private readonly SendQueue m_sendQueue;

		private readonly List<DcsMessage> m_queue;

		private void Initialize()
		{
			m_messageEvent = new AutoResetEvent(false);
			IsOnline = Model.OnlineState.Offline;
		}

		public void ReportErrorsAndLog(string deviceId, DateTime startTime, DateTime endTime)
		{
			DirectSoap.Transport.Transport.RegisterErrorsAndLog(WsUrl, deviceId, startTime, endTime, true, true);
		}

		public void ReportLog(string deviceId, DateTime startTime, DateTime endTime)
		{
			DirectSoap.Transport.Transport.RegisterErrorsAndLog(WsUrl, deviceId, startTime, endTime, false, true);
		}

		public void ReportError(string deviceId)
		{
			DirectSoap.Transport.Transport.RegisterErrorsAndLog(WsUrl, deviceId, null, null, true, false);
		}

		public void ReportAppFeedback(string deviceId, string comment, FeedbackRating rating)
		{
			DirectSoap.Transport.Transport.RegisterFeedback(WsUrl, deviceId, comment, rating);
		}

		public void Dispose()
		{
			if (m_disposed)
				return;
			m_disposed = true;
			CloseConnection();
			m_messageEvent.Dispose();
		}
	}
}
