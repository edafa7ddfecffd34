using System;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.DataAccess.Xml;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    /// <summary>
    /// Request with the "TIPTIME" process name. session must not be null, because its Key is read in
    /// the base call.
    /// </summary>
    [Serializable]
    internal class AddTipRecordMessage : Message
    {
        internal AddTipRecordMessage(Model.Session session, TipRecord rec)
            : base(session.Key, "TIPTIME")
        {
        }
    }
}
