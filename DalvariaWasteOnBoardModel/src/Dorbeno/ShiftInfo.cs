using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model.Dorbeno
{
	/// <summary>
	/// Write-only shift details; the property name TruckScheduleUniqueIdReference differs from its
	/// field name.
	/// </summary>
	[System.Serializable]
	public class ShiftInfo
	{
		#region Properties

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private string _remarks;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private string _orgaCode;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private string _truckSchedulerUniqueId;

		public string Remarks {set {_remarks = value;}}

		public string OrgaCode {set {_orgaCode = value;}}

		public string TruckScheduleUniqueIdReference {set {_truckSchedulerUniqueId = value;}}

		/// <summary>
		/// When the shift started, the odometer at login and the odometer at the end weighing.
		/// </summary>
		public System.DateTime? StartTime { get; set; }
		public int OnLoginOdoMeter { get; set; }
		public int? EndWeightOdometer { get; set; }

		#endregion
	}
}
