using System;
using System.Collections.Concurrent;
using System.Net.Http;

namespace Dalvaria.WasteOnBoard.Util
{
    public partial class AutoRetryOperation : IDisposable
    {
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
            }

            /// <summary>
            /// Write-only; a handler uses it to attach data to the result.
            /// </summary>
            public object ResultTag
            {
                set { }
            }

            public OperationResult Result
            {
                set { }
            }
        }

        /// <summary>
        /// Status event data, optionally carrying an interval.
        /// </summary>
        public class StatusArgs : EventArgs
        {
            public StatusArgs(int interval, object tag)
            {
            }

            public StatusArgs(object tag)
            {
            }
        }

        #endregion
    }
}
