/*
 * Request with the TIPTIMEDELETE process name; session must not be null, as its Key is read.
 */
using System;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class DeleteTipRecordMessage : Message
    {
        public DeleteTipRecordMessage(Model.Session session, Model.TipRecord tipRec)
            : base(session.Key, "TIPTIMEDELETE")
        {
        }
    }
}
