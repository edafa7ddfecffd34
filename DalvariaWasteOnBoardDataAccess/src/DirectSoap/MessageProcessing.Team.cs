using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.DriversTeam;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	// The back office's answers to a shift-person-on request (ShiftPersonOn): they tell the team of
	// the session whether the co-driver joined.
	public static partial class MessageProcessing
	{
		/// <summary>
		/// The person joined the shift at its sequence number, with the number and name the back
		/// office knows it by.
		/// </summary>
		private static bool ProcessShiftPersonOnConfirm(SessionDal dal, ShiftPersonOnConfirmMessage message, JobOperationCollection operations)
		{
			var team = dal.Session == null ? null : dal.Session.DriversTeam;
			if (team == null)
				return false;
			team.OnCoDriverAdded(true, new Driver(message.DriverSequence ?? 0, message.Driver ?? 0, message.DriverName, false), null);
			return true;
		}

		private static bool ProcessShiftPersonOnReject(SessionDal dal, ShiftPersonOnRejectMessage message, JobOperationCollection operations)
		{
			var team = dal.Session == null ? null : dal.Session.DriversTeam;
			if (team == null)
				return false;
			team.OnCoDriverAdded(false, new Driver(message.DriverSequence ?? 0), message.RejectReason);
			return true;
		}
	}
}
