/*
 * A request message that sends one vehicle defect item to the server. It passes the session key
 * and the message type DEVICESTATUSNOTE to the Message base.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Checklist;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.Bulk;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Model.BinTracking;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request {
    [Serializable]
    internal class DeviceStatusNoteMessage: Message {
        /// <summary>
        /// Set once, in the constructor, and read through Defect.
        /// </summary>
        private readonly VehicleDefectItem m_defect;
        public VehicleDefectItem Defect { get { return this.m_defect; }}

        public DeviceStatusNoteMessage(string sessionKey, VehicleDefectItem defect)
            : base(sessionKey, "DEVICESTATUSNOTE") {
            this.m_defect = defect;
        }
    }
}
