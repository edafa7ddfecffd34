using System;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
	public enum DriverBreakState
	{
		Started,
		Finished
	}

	/// <summary>
	/// The role of the person signed in on the device within the team.
	/// </summary>
	public enum TeamRoleId
	{
		Driver,
		Operator,
		Vehicle,
		Scanner
	}

	/// <summary>
	/// One driver's break as registered: its driver, start, end and the error the back office gave.
	/// </summary>
	[Serializable]
	public class DriverBreak
	{
		public DriverBreak(Driver driver, DateTime start)
		{
			Driver = driver;
			Start = start;
			State = DriverBreakState.Started;
		}

		public Driver Driver { get; private set; }

		public DateTime Start { get; private set; }

		public DateTime? End { get; private set; }

		public DriverBreakState State { get; private set; }

		[field: NonSerialized]
		public Exception Error { get; set; }

		public void Finish(DateTime end)
		{
			End = end;
			State = DriverBreakState.Finished;
		}
	}

	/// <summary>
	/// A break of the whole team.
	/// </summary>
	[Serializable]
	public class TeamBreak
	{
		public TeamBreak(DateTime start, bool atHomeBase)
		{
			Start = start;
			AtHomeBase = atHomeBase;
		}

		public DateTime Start { get; private set; }

		public bool AtHomeBase { get; private set; }

		[field: NonSerialized]
		public Exception Error { get; set; }
	}
}
