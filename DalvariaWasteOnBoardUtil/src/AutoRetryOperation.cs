using System;
using System.Threading;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Util
{
	public partial class AutoRetryOperation : IDisposable
	{
		/// <summary>
		/// Start moves Idle to Started, a success, a stop-trying result or an exception returns to
		/// Idle, and Stop moves to Finished. Only Idle accepts the configuration setters.
		/// </summary>
		public enum State { Idle, Started, Trying, Waiting, Finished };

		public enum OperationResult {
			Succ,
			FailedAndRetryLater,          // operation is failed
			FailedAndStopTrying,          // operation is failed, and there is no need to retry it
			FailedAndRetryImmediatly }    // operation is failed, but it can be retried immediatly

		State m_state;
		SynchronizationContext m_context;
		Thread m_thread;
		ManualResetEvent m_stop;
		ManualResetEvent m_retryNow;
		bool m_callFromUIThread;
		Random m_rand;
		object m_param;

		bool m_disposed;

		public static readonly int InfinitAttempt;

		int m_maxAttempt;
		int m_attempt;
		bool m_RaiseBeforeRetryEverySecond;
		int m_maxInterval;
		int m_minInterval;

		private static int m_threadCount = 0;

		/// <summary>
		/// Must run on a thread with a SynchronizationContext, because every event is posted or
		/// sent to the context captured here.
		/// </summary>
		public AutoRetryOperation(Operation operation, object param, bool callFromUIThread)
		{
			// we need SynchronizationContext, to be able to run handlers in the context it have been creating
			m_context = SynchronizationContext.Current;
			if (m_context == null)
				throw new InvalidOperationException("SynchronizationContext is null, AutoRetryOperation needs it, call this constructor from UIThread");

			m_operation = operation;
			m_param = param;
			m_callFromUIThread = callFromUIThread;

			m_retryNow = new ManualResetEvent(false);
			m_stop = new ManualResetEvent(false);
			m_rand = new Random(Environment.TickCount);
			m_attempt = 0;

			SetState(State.Idle);
		}

		public State CurrState
		{
			get { return m_state; }
		}

		void SetState(State state)
		{
			m_state = state;
		}

		public bool CallFromUIThread
		{
			get { return m_callFromUIThread; }
		}

		// It uses "state", but anyway signatures is requried to use it as THreadPool.QueueUserWorkItem callback
		private void InvokeOperation(object state)
		{
			try {
				if (m_thread == null) // if we are stopping/stopped, just exit from thread
					return;
				OperationResult result = m_operation(m_param);

				switch (result) {
					// operation is Succ, just stop
					case OperationResult.Succ:
						m_state = State.Idle;
						m_operationState = OperationState.Finished;
						OnSucc(m_param);
						break;

					// operation failed, stop trying
					case OperationResult.FailedAndStopTrying:
						m_state = State.Idle;
						m_operationState = OperationState.RetryFinished;
						OnStopped(m_param);
						break;

					// Runs this method again at once on the same thread, with no delay between
					// tries.
					case OperationResult.FailedAndRetryImmediatly:
						if (m_thread == null) // if we are stopping/stopped, just exit from thread
							return;
						m_state = State.Trying;
						InvokeOperation(m_param);
						break;

					case OperationResult.FailedAndRetryLater:
						NextRetryElement();
						break;
				}
			} catch (Exception ex) {
				// An exception from the operation or from a handler is logged and ends the tries as a
				// stop-trying result does: the Stop that follows raises Stopped and Finished.
				Logger.Error("AutoRetryOperation.InvokeOperation", ex);
				if (m_operationState == OperationState.Running)
					m_operationState = OperationState.RetryFinished;
				m_state = State.Idle;
			}
		}

		/// <summary>
		/// Runs one invocation and then calls Stop, whose effect depends on the state that
		/// invocation left behind.
		/// </summary>
		void OperationThread()
		{
			m_thread = Thread.CurrentThread;
			do {
				InvokeOperation(m_param);
			} while (false);
			Stop();
			m_thread = null;
		}

		public bool Disposed
		{
			get { return m_disposed; }
		}

		/// <summary>
		/// Only settable while Idle. Setting it also resets the attempt counter to 0.
		/// </summary>
		public int MaxAttempt
		{
			set {
				if (State.Idle != m_state)
					throw new InvalidOperationException("Wrong state, try to call during Idle state");
				m_maxAttempt = value;
				m_attempt = 0;
			}
		}

		public int Attempt
		{
			get { return m_attempt; }
		}

		/// <summary>
		/// Stores one tenth of the duration in whole seconds as the maximal interval, e.g. 120 s
		/// gives 12. Anything under 10 s gives 1.
		/// </summary>
		public TimeSpan MaxDuration
		{
			// MaxDuration value must be greater than 10 
			set {
				int seconds = (int)value.TotalSeconds;
				m_maxInterval = seconds < 10 ? 1 : seconds / 10;
			}
		}

		public bool RaiseBeforeRetryEverySecond
		{
			set {
				// we cannot set up this field, after we alredy started
				if (State.Idle != m_state)
					throw new InvalidOperationException("Wrong state, try to call during Idle state");

				m_RaiseBeforeRetryEverySecond = value;
			}
		}

		// call it only to change interval, because maxinteral=mininterval it is not the way to specify fixed interval
		public int MaxInterval
		{
			set {
				if (State.Idle != m_state)
					throw new InvalidOperationException("Wrong state, try to call during Idle state");

				m_maxInterval = value;
			}
		}

		public int MinInterval
		{
			set {
				if (State.Idle != m_state)
					throw new InvalidOperationException("Wrong state, try to call during Idle state");

				// e.g. 3 becomes 5.
				m_minInterval = Math.Max(value, 5); // minimal interval must be at least 5
			}
		}

		/// <summary>
		/// Only Idle starts a run. Every later state ignores Start, so a Finished instance is not
		/// restarted by this call.
		/// </summary>
		public void Start()
		{
			switch (m_state) {
				case State.Idle:
					Debug.Assert(m_thread == null);

					// restart all stop/retryNow events
					m_stop.Reset();
					m_retryNow.Reset();
					m_attempt = 0;
					m_operationState = OperationState.Running;

					m_state = State.Started;
					ThreadPool.QueueUserWorkItem((c) => { OperationThread(); });
					Interlocked.Increment(ref m_threadCount);
					Debug.WriteLine("Start AutoRetryOperation m_threadCount=" + m_threadCount);
					break;

				// nothing to do in further states
				case State.Started:
				case State.Trying:
				case State.Waiting:
				case State.Finished:
					break;

				default:
					throw new ApplicationException("Unknown state");
			}
		}

		/// <summary>
		/// Takes effect only while Waiting, by signalling m_retryNow. In every other state the call
		/// is ignored.
		/// </summary>
		public void RetryNow()
		{
			switch (m_state) {
				case State.Trying:
					break;

				case State.Waiting:
					m_retryNow.Set();
					break;

				case State.Idle:
				case State.Started:
				case State.Finished:
					break;

				default:
					throw new ApplicationException("Unknown state");
			}
		}

		public void Pause()
		{
		}

		public void Resume()
		{
		}

		public void AbortOperation()
		{
			Debug.Assert(State.Idle != m_state);

			m_state = State.Finished;
		}

		/// <summary>
		/// From Idle, Trying or Waiting this signals m_stop and raises Stopped, then Finished.
		/// Started and Finished are ignored, so a second Stop does nothing.
		/// </summary>
		public void Stop()
		{
			switch (m_state) {
				case State.Idle:
				case State.Trying:
				case State.Waiting:
					m_stop.Set();
					m_state = State.Finished;
					OnStopped(m_param);
					break;

				case State.Started:
				case State.Finished:
					break;

			}
		}

		public event StatusEventHandler Succ;
		public event StatusEventHandler BeforeNextRetry;
		public event StatusEventHandler MaxAttemptExceeded;
		public event StatusEventHandler MaxDurationExceeded;
		public event StatusEventHandler Stopped;
		public event StatusEventHandler Finished;

		/// <summary>
		/// After Finished no later transition reaches old subscribers. Handlers that were already
		/// posted still run.
		/// </summary>
		private void UnsubscribeAllEvents()
		{
			Succ = null;
			BeforeNextRetry = null;
			MaxAttemptExceeded = null;
			MaxDurationExceeded = null;
			Stopped = null;
			Finished = null;
		}

		private void RaiseEvent(StatusEventHandler handler, StatusArgs args)
		{
			if (null == handler)
				return;

			// Finished event is raised in any case; its subscribers are let go before it runs, so a
			// handler that stops the operation is not told again
			if (Finished == handler)
				UnsubscribeAllEvents();

			// Post queues the handler and returns at once. Send blocks this thread until the
			// handler has run on the captured context.
			if (m_callFromUIThread)
				m_context.Post((o) => { handler(this, (StatusArgs)o); }, args);
			else
				m_context.Send((o) => { handler(this, (StatusArgs)o); }, args);
		}

		/// <summary>
		/// Each terminal outcome raises its own event first and Finished last, because raising
		/// Finished clears every subscription.
		/// </summary>
		private void OnSucc(object tag)
		{
			RaiseEvent(Succ, new StatusArgs(this, tag));
			RaiseEvent(Finished, new StatusArgs(this, tag));
		}

		private void OnFinished(object tag)
		{
			RaiseEvent(Finished, new StatusArgs(this, tag));
		}

		private void OnBeforeNextRetry(int interval, object tag)
		{
			// separate thread is exist only during MaximalInterval, if we are in the waiting state longer than is, we need start new thread
			if (State.Trying != m_state) {
				m_state = State.Started;
				ThreadPool.QueueUserWorkItem((c) => { OperationThread(); });
			}

			RaiseEvent(BeforeNextRetry, new StatusArgs(this, interval, tag));
		}

		private void OnMaxAttemptExceeded(object tag)
		{
			RaiseEvent(MaxAttemptExceeded, new StatusArgs(this, tag));
			RaiseEvent(Finished, new StatusArgs(this, tag));
		}

		private void OnMaxDurationExceeded(object tag)
		{
			RaiseEvent(MaxDurationExceeded, new StatusArgs(this, tag));
			RaiseEvent(Finished, new StatusArgs(this, tag));
		}

		private void OnStopped(object tag)
		{
			RaiseEvent(Stopped, new StatusArgs(this, tag));
			RaiseEvent(Finished, new StatusArgs(this, tag));
		}

		/// <summary>
		/// Gives the worker 1 ms to end and then aborts it. Any exception from Join or Abort is
		/// ignored.
		/// </summary>
		public void Dispose()
		{
			if (null != m_context) {
				Debug.WriteLine("-- Auto retry active --");

				Thread thread = m_thread;
				if (null != thread) {
					try {
						thread.Join(1);
						thread.Abort();
					} catch {
						// ignore	
					}
					m_thread = null;
				}
				Debug.WriteLine("Dispose AutoRetryOperation m_threadCount=" + m_threadCount);
			}
		}
	}
}
