/*
 * Request with the FUELTRANSDELETE process name; session must not be null, since its Key is read
 * first.
 */
using System;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class DeleteFuelStopRecordMessage : Message
    {
        public DeleteFuelStopRecordMessage(Model.Session session, Model.FuelStopRecord rec)
            : base(session.Key, "FUELTRANSDELETE")
        {
        }
    }
}
