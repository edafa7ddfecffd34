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

		/// <summary>
		/// A flush a minute, every five seconds in burst mode (while messages wait to be sent).
		/// </summary>
		public PollFlushManager()
		{
			_interval = 60;
			_intervalInBurstMode = 5;
		}

		public FlushMode FlushMode
		{
			set
			{
				_flushMode = value;
				UpdateTimer();
			}
			private get { return _flushMode; }
		}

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
			if (_timer == null && !_disposed)
				_timer = new Timer(CallbackForAutoFlush);
		}

		void StopTimer()
		{
			if (_timer != null)
			{
				_timer.Dispose();
				_timer = null;
			}
		}

		/// <summary>
		/// One timed flush ends the burst; sync off, nothing is flushed on the timer.
		/// </summary>
		void CallbackForAutoFlush(object state)
		{
			_burstModeEnabled = false;
			UpdateTimer();
			if (AutoDataSyncEnabled)
				OnFlushRequested(EventArgs.Empty);
		}

		void FlushAndWait()
		{
			OnFlushRequested(EventArgs.Empty);
		}

		/// <summary>
		/// The timer runs only in automatic mode, at the burst interval while burst mode is on, else
		/// at the auto flush interval (seconds; a minute when none is set).
		/// </summary>
		void UpdateTimer()
		{
			if (FlushMode != FlushMode.Automatic || _disposed)
			{
				StopTimer();
				return;
			}
			StartTimer();
			var seconds = _burstModeEnabled ? _intervalInBurstMode : AutoFlushInterval > 0 ? AutoFlushInterval : _interval;
			_timer.Change(seconds * 1000, seconds * 1000);
		}

		// Signals the intent to send messages: at once for 0 seconds, else within that many.
		public void Flush(int seconds)
		{
			if (seconds <= 0)
			{
				FlushAndWait();
				return;
			}
			_intervalInBurstMode = seconds;
			_burstModeEnabled = true;
			UpdateTimer();
		}

		public void MessageAdded(DcsMessage message)
		{
			_burstModeEnabled = true;
			UpdateTimer();
		}

		public void Dispose()
		{
			_disposed = true;
			StopTimer();
		}
	}
}
