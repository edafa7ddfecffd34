/*
 * Request with the ENDOFQUEUE process name, carrying only the session key.
 */
using System;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class EndQueueMessage : Message
    {
        public EndQueueMessage(string sessionKey)
            : base(sessionKey, "ENDOFQUEUE")
        {
        }
    }
}
