using System;
using Foundation;

namespace Dalvaria.WasteOnBoard.Util
{
    public static partial class ThreadMarshaller
    {
        #region Nested Types

        /// <summary>
        /// Carries event arguments of type T for dispatch.
        /// </summary>
        private sealed class EventDispatcher<T> where T : EventArgs
        {
            public EventDispatcher()
            {
            }

            internal void Dispatch()
            {
            }
        }

        #endregion
    }
}
