using System;
using System.Linq;
using System.Threading.Tasks;
using Dalvaria.WasteOnBoard.Model.DriversTeam;

namespace WasteOnBoard.DORBENO.Break
{
	// What the home screen asks of the break screen: to start and end the team's breaks on the
	// current session's team, and who is on a break.
	public partial class BreakViewController
	{
		public BreakViewController () : this (AppDelegateCommon.SharedInstance.Session.DriversTeam)
		{
		}

		/// <summary>
		/// Every working driver of the team starts a break now.
		/// </summary>
		public void TryStartBreak ()
		{
			var atHomeBase = DriversTeamModel.CurrentBreakIsAtHomeBase;
			DriversTeamModel.StartBreakForSelectedDrivers (atHomeBase);
			foreach (var driver in DriversTeamModel.ValidDrivers.Where (d => d.CurrentActivity == Driver.DriverActivity.Working))
				DriversTeamModel.RegisterDriverBreakStarted (driver, DateTime.Now, null);
		}

		/// <summary>
		/// The numbers of the drivers on a break, e.g. "2, 3".
		/// </summary>
		public string GetDriverNumbersHavingABreak ()
		{
			return string.Join (", ", DriversTeamModel.DriverBreaksCurrent.Select (b => b.Driver.Number));
		}

		/// <summary>
		/// Ends every running break now.
		/// </summary>
		public void EndBreak ()
		{
			var running = DriversTeamModel.DriverBreaksCurrent;
			DriversTeamModel.EndBreaks (running.Select (b => b.Driver).ToList ());
			foreach (var driverBreak in running)
				DriversTeamModel.RegisterDriverBreakEnded (driverBreak.Driver, DateTime.Now, null);
		}

		/// <summary>
		/// Ends the running breaks off the calling thread; true when none is left running.
		/// </summary>
		public Task<bool> TryEndBreak ()
		{
			return Task.Run (() =>
			{
				EndBreak ();
				return !DriversTeamModel.DriverBreaksCurrent.Any ();
			});
		}
	}
}
