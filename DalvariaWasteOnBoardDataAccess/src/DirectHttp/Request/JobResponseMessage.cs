/*
 * Request with the RESPONSE process name, built from the session key and a job operation.
 */
using System;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class JobResponseMessage : Message
    {
        public JobResponseMessage(string sessionKey, Model.JobOperation op)
            : base(sessionKey, "RESPONSE")
        {
        }
    }
}
