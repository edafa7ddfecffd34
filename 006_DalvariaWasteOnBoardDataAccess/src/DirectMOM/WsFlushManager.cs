using System;

using Dalvaria.WasteOnBoard.DataAccess.DirectMOM;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectMOM
{
    /// <summary>
    /// Flush manager with the same interface as the polling variant; its properties can only be
    /// set, not read from outside.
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
        /// Signals the intent to send messages.
        /// </summary>
        public void Flush(int seconds)
        {
        }

        /// <summary>
        /// Informs the manager that a message has been queued.
        /// </summary>
        public void MessageAdded(DcsMessage message)
        {
        }

        #region IFlushManager Members

        /// <summary>
        /// Settings can only be written from outside; the manager reads them itself.
        /// </summary>
        public FlushMode FlushMode { set; private get; }

        public int AutoFlushInterval { set; private get; }

        public Boolean AutoDataSyncEnabled { set; private get; }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
