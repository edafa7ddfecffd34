/*
 * A serializable Message subclass, constructed from a session and a related job.
 */
namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    using System;
    using Model;

    [Serializable]
    internal class CancelJobMessage : Message
    {
        public CancelJobMessage(Session session, RelatedJob job)
        {
            
        }
    }
}
