using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Lookup;
using Dalvaria.WasteOnBoard.Model.Checklist;
using Dalvaria.WasteOnBoard.Model.Checklist.ItemValue;
using Dalvaria.WasteOnBoard.Model.CustomerActivities;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.Job;
using Dalvaria.WasteOnBoard.Model.Cursor;
using Dalvaria.WasteOnBoard.Model.Transaction;
using Dalvaria.WasteOnBoard.Model.Bulk;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.DataAccess.DirectHttp.WasteOnBoard;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.Gps;
using Dalvaria.WasteOnBoard.Model.DriversTeam.Activity;
using Dalvaria.WasteOnBoard.Model.Session.ActivePeriod;
using Dalvaria.WasteOnBoard.Model.VehicleInspectionRoutine;
using Dalvaria.WasteOnBoard.DataAccess.Platform;
using Dalvaria.WasteOnBoard.Model.Sqlite;
using Dalvaria.WasteOnBoard.Model.Enumerations.Checklist;
using Dalvaria.WasteOnBoard.Model.Enumerations.Job;
using Dalvaria.WasteOnBoard.Model.Shift;
using Dalvaria.WasteOnBoard.Model.VehicleDefect;
using Dalvaria.WasteOnBoard.Model.Route;
using Dalvaria.WasteOnBoard.Model.Assets;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request {
    [Serializable]
    internal class DeviceStatusNoteMessage: Message {
        /// <summary>
        /// Readonly, so it can only be assigned in a constructor or initializer. Since the message
        /// is Serializable, the defect item is written out with it when the message is serialized.
        /// </summary>
        private readonly VehicleDefectItem m_defect;
        /// <summary>
        /// Exposes the same instance held in the field, not a copy.
        /// </summary>
        public VehicleDefectItem Defect { get { return this.m_defect; }}
    }
}
