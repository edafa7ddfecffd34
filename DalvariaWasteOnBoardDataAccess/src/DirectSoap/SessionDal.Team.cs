using System;
using System.Linq;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Activity;
using Dalvaria.WasteOnBoard.Model.DriversTeam;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	// The team on the truck, its breaks, the vehicle's defects and the truck's activities, as DCS
	// messages: a co-driver joins (ShiftPersonOn, answered by its confirmation or rejection) and
	// leaves (ShiftPersonOff); the driver's break starts at home (StartBreakAtHome) or on the road
	// (StartBreak) and ends so (EndBreakAtHome, EndBreak); a co-driver's break starts at home
	// (StartBreakCodriverHomebase) or on the road (StartBreakHelper) and ends with EndBreakHelper; a
	// defect is a VIR message; an activity starts and ends with the messages of its kind.
	public partial class SessionDal
	{
		/// <summary>
		/// The sequence in the shift of the one who drives (1, the one who logged on, until a driver
		/// change): the shift sequence the records carry.
		/// </summary>
		private int m_driverSequence = 1;

		/// <summary>
		/// EndBreakHelper's break type of a co-driver's break: the helper takes a break.
		/// </summary>
		private const int HelperTakesBreak = 2;

		#region Team

		/// <summary>
		/// Asks for the person to join the shift and sends it at once; the confirmation or the
		/// rejection the back office answers with reaches the session's team (MessageProcessing).
		/// </summary>
		public void ShiftPersonOn(string driverNumber, int driverSequence)
		{
			Queue(new ShiftPersonOnMessage { DriverNumber = driverNumber, DriverSequence = driverSequence, OnTime = DateTime.Now, RouteUniqueIdReference = RouteId, OdoMeter = Odometer });
			Flush();
		}

		public void ShiftPersonOff(string driverNumber, int driverSequence)
		{
			Queue(new ShiftPersonOffMessage { DriverNumber = driverNumber, DriverSequence = driverSequence, OffTime = DateTime.Now, RouteUniqueIdReference = RouteId, OdoMeter = Odometer });
		}

		/// <summary>
		/// DCS has no message of its own for it: the records sent from now on carry the new driver's
		/// sequence.
		/// </summary>
		public void DriverChange(int driverSequence)
		{
			m_driverSequence = driverSequence;
		}

		#endregion

		#region Breaks

		public void StartBreakDriver(bool atHomeBase, Driver driver, bool updateInitTime)
		{
			if (atHomeBase)
				Queue(new StartBreakAtHomeMessage { StartTime = DateTime.Now, RouteUniqueIdReference = RouteId, OdoMeter = Odometer });
			else
				Queue(new StartBreakMessage { StartTime = DateTime.Now, Shift = ShiftCode, ShiftSequence = driver.DriverSequenceNumber, BreakType = StartBreakBreakType.Normal, RouteUniqueIdReference = RouteId, OdoMeter = Odometer });
		}

		/// <summary>
		/// The end carries the start the team registered for the break, so that the two pair up.
		/// </summary>
		public void EndBreakDriver(bool atHomeBase, Driver driver, bool updateInitTime)
		{
			if (atHomeBase)
				Queue(new EndBreakAtHomeMessage { StartTime = BreakStart(driver), EndTime = DateTime.Now, RouteUniqueIdReference = RouteId, OdoMeter = Odometer });
			else
				Queue(new EndBreakMessage { StartTime = BreakStart(driver), EndTime = DateTime.Now, Shift = ShiftCode, ShiftSequence = driver.DriverSequenceNumber, RouteUniqueIdReference = RouteId, OdoMeter = Odometer });
		}

		public void StartBreakCoDriver(bool atHomeBase, Driver driver, bool updateStartTimeDriver)
		{
			if (atHomeBase)
				Queue(new StartBreakCodriverHomebaseMessage { StartTime = DateTime.Now, Shift = ShiftCode, ShiftSequence = m_driverSequence, DriverSequence = driver.DriverSequenceNumber, DriverName = driver.Name, RouteUniqueIdReference = RouteId, OdoMeter = Odometer });
			else
				Queue(new StartBreakHelperMessage { StartTime = DateTime.Now, DriverSequence = driver.DriverSequenceNumber, DriverName = driver.Name, BreakType = StartBreakHelperBreakType.Normal, RouteUniqueIdReference = RouteId, OdoMeter = Odometer });
		}

		public void EndBreakCoDriver(bool atHomeBase, Driver driver, bool updateStartTimeDriver)
		{
			Queue(new EndBreakHelperMessage { StartTime = BreakStart(driver), EndTime = DateTime.Now, DriverSequence = driver.DriverSequenceNumber, DriverName = driver.Name, BreakType = HelperTakesBreak, RouteUniqueIdReference = RouteId, OdoMeter = Odometer });
		}

		/// <summary>
		/// The whole team's break: each member's break starts, as the driver's or a co-driver's.
		/// </summary>
		public void StartBreakTeam(bool atHomeBase, bool updateStartTime)
		{
			foreach (var driver in Session.DriversTeam.ValidDrivers)
			{
				if (driver.IsCurrentDriver)
					StartBreakDriver(atHomeBase, driver, updateStartTime);
				else
					StartBreakCoDriver(atHomeBase, driver, updateStartTime);
			}
		}

		/// <summary>
		/// When the driver's running break started, as the team registered it.
		/// </summary>
		private DateTime? BreakStart(Driver driver)
		{
			var running = Session.DriversTeam.DriverBreaksCurrent.FirstOrDefault(b => b.Driver == driver);
			return running == null ? (DateTime?)null : running.Start;
		}

		#endregion

		#region Defects and activities

		/// <summary>
		/// A defect is a VIR message: the check its code names (a VIR type's number) is broken.
		/// </summary>
		public void AddVehicleDefect(VehicleDefectItem defect)
		{
			int type;
			var known = defect.Code != null && int.TryParse(defect.Code.Id, out type) && Enum.IsDefined(typeof(VirType), type);
			Queue(new VIRMessage
			{
				Type = known ? (VirType)int.Parse(defect.Code.Id) : (VirType?)null,
				Problem = Problem.Broken,
				RouteUniqueIdReference = RouteId,
				OdoMeter = Odometer
			});
		}

		/// <summary>
		/// An activity started goes out as the start message of its kind, one ended as its end
		/// message: refuelling (StartFueling, EndRefueling), repair at the garage (StartGarage,
		/// EndGarage), maintenance (StartMaintenance, EndMaintenance), waiting with its reason
		/// (StartWaiting, EndWaiting). A break goes out through the team.
		/// </summary>
		public void ReportActivity(BaseActivity ba)
		{
			var start = ba.CurrentState == ActivityState.Started;
			var route = ba.RouteUniqueIdReference == 0 ? RouteId : ba.RouteUniqueIdReference;
			var order = ba.OrderUniqueIdReference == 0 ? (int?)null : ba.OrderUniqueIdReference;
			var refuel = ba as RefuellingActivity;
			var repair = ba as RepairActivity;
			var maintenance = ba as MaintainceActivity;
			var waiting = ba as DefaultActivity;
			if (refuel != null && start)
				Queue(new StartFuelingMessage { StartTime = ba.StartTime, RouteUniqueIdReference = route, OrderUniqueIdReference = order, OdoMeter = Odometer });
			else if (refuel != null)
				Queue(new EndRefuelingMessage
				{
					StartTime = ba.StartTime, EndTime = ba.EndTime, Shift = ShiftCode, ShiftSequence = m_driverSequence,
					RouteUniqueIdReference = route, OrderUniqueIdReference = order, OdoMeter = Odometer,
					ItemRefueled = (ItemRefueled)ConvertActivityItemRefueledItemRefueled(refuel.Refueled),
					Litres = (int)Math.Round(refuel.Liters), AdblueLitres = (int)Math.Round(refuel.AdBlueLitres),
					Amount = (int)Math.Round(refuel.Cost), PayMethod = refuel.PaymentMethod, CompanyName = refuel.Vendor,
					Filled = refuel.FilledComplete ? Filled.Completely : Filled.Partly, Remarks = refuel.Remarks
				});
			else if (repair != null && start)
				Queue(new StartGarageMessage { StartTime = ba.StartTime, Shift = ShiftCode, ShiftSequence = m_driverSequence, RouteCode = RouteCode, Remarks = repair.Remarks, OdoMeter = Odometer });
			else if (repair != null)
				Queue(new EndGarageMessage { StartTime = ba.StartTime, EndTime = ba.EndTime, Shift = ShiftCode, ShiftSequence = m_driverSequence, RouteCode = RouteCode, Remarks = repair.Remarks, OdoMeter = Odometer });
			else if (maintenance != null && start)
				Queue(new StartMaintenanceMessage { StartTime = ba.StartTime, Shift = ShiftCode, Shift_Sequence = m_driverSequence.ToString(), RouteUniqueIdReference = route, Remarks = maintenance.Remarks, OdoMeter = Odometer });
			else if (maintenance != null)
				Queue(new EndMaintenanceMessage { StartTime = ba.StartTime, EndTime = ba.EndTime, Shift = ShiftCode, ShiftSequence = m_driverSequence, OdoMeter = Odometer });
			else if (waiting != null && start)
				Queue(new StartWaitingMessage { StartTime = ba.StartTime, Shift = ShiftCode, ShiftSequence = m_driverSequence, RouteUniqueIdReference = route, OrderUniqueIdReference = order, ReasonType = ConvertActivityReasonTypeIntoReasonType(waiting.ReasonType), OtherReason = waiting.OtherReason, OdoMeter = Odometer });
			else if (waiting != null)
				Queue(new EndWaitingMessage { StartTime = ba.StartTime, EndTime = ba.EndTime, Shift = ShiftCode, ShiftSequence = m_driverSequence, RouteUniqueIdReference = route, OrderUniqueIdReference = order, ReasonType = ConvertActivityReasonTypeIntoReasonType(waiting.ReasonType), OtherReason = waiting.OtherReason, OdoMeter = Odometer });
		}

		/// <summary>
		/// The refuelled item's code in the DCS list (ItemRefueled), which numbers them as the app does.
		/// </summary>
		public int ConvertActivityItemRefueledItemRefueled(RefuellingActivity.ActivityItemRefueled refueled)
		{
			return (int)(ItemRefueled)Enum.Parse(typeof(ItemRefueled), refueled.ToString());
		}

		/// <summary>
		/// The reason's code in the DCS list (ReasonType), whose names are the app's with underscores.
		/// </summary>
		public int ConvertActivityReasonTypeIntoReasonType(DefaultActivity.ActivityReasonType type)
		{
			var name = Enum.GetNames(typeof(ReasonType)).First(n => n.Replace("_", "") == type.ToString());
			return (int)(ReasonType)Enum.Parse(typeof(ReasonType), name);
		}

		#endregion

		/// <summary>
		/// The route driven now and its code, and the odometer reading known (none before the first).
		/// </summary>
		private int? RouteId
		{
			get { return Session == null || Session.CurrentRoute == null ? (int?)null : Session.CurrentRoute.RouteUniqueId; }
		}

		private string RouteCode
		{
			get { return Session == null || Session.CurrentRoute == null ? null : Session.CurrentRoute.Number; }
		}

		private int? Odometer
		{
			get { return Session == null || Session.CurrentOdoMeter == 0 ? (int?)null : Session.CurrentOdoMeter; }
		}
	}
}
