/*
 * Request with the EMPTY process name, carrying only the session key.
 */
using System;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class EmptyMessage : Message
    {
        public EmptyMessage(string sessionKey)
            : base(sessionKey, "EMPTY")
        {
        }
    }
}
