using System;
using System.Threading;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM;
using Dalvaria.WasteOnBoard.DataAccess.Helpers;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// Decides when queued messages are sent, based on a timer whose interval can differ in burst
	/// mode.
	/// </summary>
	internal class PollFlushManager : IFlushManager, IDisposable
	{
		const string LogSource = "PollFlushManager";

		FlushMode _flushMode;

		Timer _timer;

		int _interval;

		int _intervalInBurstMode;

		Boolean _burstModeEnabled;

		bool _disposed;

		public PollFlushManager()
		{
		}

		public FlushMode FlushMode { set; private get; }

		public int AutoFlushInterval { set; private get; }

		public Boolean AutoDataSyncEnabled { set; private get; }

		/// <summary>
		/// Raised when queued messages should be sent.
		/// </summary>
		public event EventHandler FlushRequested;

		/// <summary>
		/// Copies the delegate before the null check, so the check and the call use the same
		/// handler list.
		/// </summary>
		protected virtual void OnFlushRequested(EventArgs e)
		{
			var fr = FlushRequested;
			if (fr != null)
				fr(this, e);
		}

		void StartTimer()
		{
		}

		void StopTimer()
		{
		}

		void CallbackForAutoFlush(object state)
		{
		}

		void FlushAndWait()
		{
		}

		void UpdateTimer()
		{
		}

		// Signals the intent to send messages.
		public void Flush(int seconds)
		{
		}

		public void MessageAdded(DcsMessage message)
		{
		}

		public void Dispose()
		{
		}
	}
}
