using System;
using System.Collections.Concurrent;

namespace Dalvaria.WasteOnBoard.Util
{
    public partial class AutoRetryOperation : IDisposable
    {
        #region Delegates

        /// <summary>
        /// One attempt of the operation; its result tells whether and how to retry.
        /// </summary>
        public delegate OperationResult Operation(object param);

        public delegate void StatusEventHandler(object sender, StatusArgs args);

        /// <summary>
        /// One attempt run through the DoWork event; the handler sets args.Result and args.ResultTag.
        /// </summary>
        public delegate void DoWorkEventHandler(object param, OperationArgs args);

        /// <summary>
        /// How the operation ended, as told to the Finished handlers.
        /// </summary>
        public enum OperationState { Running, Finished, Cancelled, RetryFinished }

        #endregion

        #region EventArgs

        /// <summary>
        /// Event data for one attempt of an operation; the handler sets the outcome.
        /// </summary>
        public class OperationArgs : EventArgs
        {
            /// <summary>
            /// Attempt is the attempt number; param is passed on to the handler.
            /// </summary>
            internal OperationArgs(int attempt, object param)
            {
                Attempt = attempt;
                Param = param;
                Result = OperationResult.Succ;
            }

            public int Attempt { get; }

            public object Param { get; }

            /// <summary>
            /// A handler uses it to attach data to the result.
            /// </summary>
            public object ResultTag { internal get; set; }

            public OperationResult Result { internal get; set; }
        }

        /// <summary>
        /// Status event data, optionally carrying an interval.
        /// </summary>
        public class StatusArgs : EventArgs
        {
            public StatusArgs(AutoRetryOperation operation, int interval, object tag)
            {
                Interval = interval;
                Tag = tag;
                State = operation.m_operationState;
                Arg = operation.m_resultTag;
            }

            public StatusArgs(AutoRetryOperation operation, object tag)
                : this(operation, 0, tag)
            {
            }

            /// <summary>
            /// Seconds until the next attempt.
            /// </summary>
            public int Interval { get; }

            public object Tag { get; }

            public OperationState State { get; }

            /// <summary>
            /// The ResultTag that the last attempt set.
            /// </summary>
            public object Arg { get; }
        }

        #endregion

        private readonly Operation m_operation;
        private OperationState m_operationState;
        private object m_resultTag;

        public string Name { get; }

        /// <summary>
        /// Each attempt raises DoWork; Start runs it from the thread that created the instance.
        /// </summary>
        public AutoRetryOperation(string name)
            : this(null, null, true)
        {
            Name = name;
            m_operation = RunDoWork;
        }

        public event DoWorkEventHandler DoWork;

        private OperationResult RunDoWork(object param)
        {
            var args = new OperationArgs(m_attempt, param);
            DoWork?.Invoke(param, args);
            m_resultTag = args.ResultTag;
            return args.Result;
        }

        /// <summary>
        /// Waits before the next attempt, raising BeforeNextRetry, then tries again; stops when
        /// the attempts are used up or Stop is called.
        /// </summary>
        private void NextRetryElement()
        {
            m_attempt++;
            if (m_maxAttempt != InfinitAttempt && m_attempt >= m_maxAttempt) {
                m_state = State.Idle;
                m_operationState = OperationState.RetryFinished;
                OnMaxAttemptExceeded(m_param);
                return;
            }

            m_state = State.Waiting;
            int interval = m_rand.Next(m_minInterval, Math.Max(m_minInterval, m_maxInterval) + 1);
            if (!m_RaiseBeforeRetryEverySecond)
                RaiseEvent(BeforeNextRetry, new StatusArgs(this, interval, m_param));
            for (int remaining = interval; remaining > 0; remaining--) {
                if (m_RaiseBeforeRetryEverySecond)
                    RaiseEvent(BeforeNextRetry, new StatusArgs(this, remaining, m_param));
                int signalled = System.Threading.WaitHandle.WaitAny(new System.Threading.WaitHandle[] { m_stop, m_retryNow }, 1000);
                if (signalled == 0)
                    return;
                if (signalled == 1) {
                    m_retryNow.Reset();
                    break;
                }
            }

            if (m_thread == null)
                return;
            m_state = State.Trying;
            InvokeOperation(m_param);
        }

        /// <summary>
        /// Stops the retries; the Finished handlers are told the operation was cancelled.
        /// </summary>
        public void Cancel()
        {
            m_operationState = OperationState.Cancelled;
            Stop();
        }
    }
}
