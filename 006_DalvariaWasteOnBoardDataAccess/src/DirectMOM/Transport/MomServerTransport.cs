using System;
using System.Collections.Generic;
using System.Threading;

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
		private static readonly object m_syncRoot = null;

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
			WsUrl = serverUrl + "/service/MomApi";
			PollCount = pollCount;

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

		public void Connect(string sessionKey)
		{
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
		}

		private void Connection_ConnectionStateChanged(object sender, EventArgs e)
		{
		}

		private void Connection_MessagesReceived(object sender, MessagesEventArgs e)
		{
		}

		private readonly SendQueue m_sendQueue;

		private readonly List<DcsMessage> m_queue;

		private void Initialize()
		{
		}

		public void ReportErrorsAndLog(string deviceId, DateTime startTime, DateTime endTime)
		{
		}

		public void ReportLog(string deviceId, DateTime startTime, DateTime endTime)
		{
		}

		public void ReportError(string deviceId)
		{
		}

		public void ReportAppFeedback(string deviceId, string comment, FeedbackRating rating)
		{
		}

		public void Dispose()
		{
		}
	}
}
