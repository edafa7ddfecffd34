using System;

using Dalvaria.WasteOnBoard.DataAccess.DirectMOM;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectMOM
{
    /// <summary>
    /// Flush manager with the same interface as the polling variant; its properties can only be
    /// set, not read from outside. Over the websocket a queued message goes out at once (in
    /// automatic mode), and what the server pushed is taken in every AutoFlushInterval seconds.
    /// </summary>
    public class WsFlushManager : IFlushManager, IDisposable
    {
        /// <summary>
        /// Raised when a flush of messages is needed.
        /// </summary>
        public event EventHandler FlushRequested;

        /// <summary>
        /// Raises the FlushRequested event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFlushRequested(EventArgs e)
        {
            // Copies the delegate first, so a handler removed on another thread cannot leave a
            // null delegate to call.
            var fr = this.FlushRequested;
            if (fr != null)
                fr(this, e);
        }

        /// <summary>
        /// Seconds between two flushes that take in what the server pushed, when no interval is set.
        /// </summary>
        public const int DefaultFlushInterval = 5;

        private System.Threading.Timer m_timer;
        private FlushMode m_flushMode;
        private bool m_disposed;

        /// <summary>
        /// Signals the intent to send messages: at once for 0 seconds, else within that many.
        /// </summary>
        public void Flush(int seconds)
        {
            if (m_disposed)
                return;
            if (seconds <= 0)
                OnFlushRequested(EventArgs.Empty);
            else
                System.Threading.Tasks.Task.Delay(seconds * 1000).ContinueWith(t => Flush(0));
        }

        /// <summary>
        /// Informs the manager that a message has been queued.
        /// </summary>
        public void MessageAdded(DcsMessage message)
        {
            if (m_flushMode == FlushMode.Automatic && AutoDataSyncEnabled)
                System.Threading.ThreadPool.QueueUserWorkItem(state => Flush(0));
        }

        #region IFlushManager Members

        /// <summary>
        /// Settings can only be written from outside; the manager reads them itself.
        /// </summary>
        public FlushMode FlushMode
        {
            set
            {
                m_flushMode = value;
                UpdateTimer();
            }
            private get { return m_flushMode; }
        }

        public int AutoFlushInterval { set; private get; }

        public Boolean AutoDataSyncEnabled { set; private get; }

        #endregion

        /// <summary>
        /// The timer runs in automatic mode only.
        /// </summary>
        private void UpdateTimer()
        {
            if (m_timer != null)
                m_timer.Dispose();
            m_timer = null;
            if (m_flushMode != FlushMode.Automatic || m_disposed)
                return;
            var interval = (AutoFlushInterval > 0 ? AutoFlushInterval : DefaultFlushInterval) * 1000;
            m_timer = new System.Threading.Timer(state => { if (AutoDataSyncEnabled) Flush(0); }, null, interval, interval);
        }

        #region IDisposable Members

        public void Dispose()
        {
            m_disposed = true;
            UpdateTimer();
        }

        #endregion
    }
}
