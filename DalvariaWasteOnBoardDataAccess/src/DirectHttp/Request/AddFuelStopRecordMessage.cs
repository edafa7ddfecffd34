using System;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.DataAccess.Xml;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    /// <summary>
    /// Request with the "FUELTRANS" process name. session must not be null, because its Key is read
    /// in the base call.
    /// </summary>
    [Serializable]
    internal class AddFuelStopRecordMessage : Message
    {
        internal AddFuelStopRecordMessage(Model.Session session, FuelStopRecord rec)
            : base(session.Key, "FUELTRANS")
        {
        }
    }
}
