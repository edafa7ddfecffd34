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
		/// Every working driver of the team goes on a break now: the whole team's break when all of
		/// a team of several go, else each driver's own.
		/// </summary>
		public void TryStartBreak ()
		{
			var atHomeBase = DriversTeamModel.CurrentBreakIsAtHomeBase;
			foreach (var driver in DriversTeamModel.ValidDrivers.Where (d => d.CurrentActivity == Driver.DriverActivity.Working))
				driver.CurrentActivity = Driver.DriverActivity.InBreak;
			if (DriversTeamModel.MultipleTeamMembers && DriversTeamModel.ValidDrivers.All (d => d.IsModified))
				DriversTeamModel.BreakRegistration (atHomeBase);
			else
				DriversTeamModel.StartBreakForSelectedDrivers (atHomeBase);
		}

		/// <summary>
		/// The numbers of the drivers on a break, e.g. "2, 3".
		/// </summary>
		public string GetDriverNumbersHavingABreak ()
		{
			return string.Join (", ", DriversTeamModel.DriverBreaksCurrent.Select (b => b.Driver.Number));
		}

		/// <summary>
		/// Ends the team's break, else every running break, now.
		/// </summary>
		public void EndBreak ()
		{
			DriversTeamModel.EndAllBreaks ();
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
