using System;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
	/// <summary>
	/// Break request for the whole team. The overloads add an update flag and then a start time.
	/// </summary>
	public class TeamBreakEventArgs : EventArgs
	{
    	public TeamBreakEventArgs(bool atHomeBase)
    	{
    	}

    	public TeamBreakEventArgs(bool atHomeBase, bool updateStartTime)
    	{
    	}

    	public TeamBreakEventArgs(bool atHomeBase, bool updateStartTime, DateTime startTime)
    	{
    	}

    	public bool AtHomeBase
    	{
      		get; private set;
    	}

    	public bool UpdateStartTime
    	{ 
      		get; private set;
    	}

    	/// <summary>
    	/// Used together with UpdateStartTime to set when the break begins.
    	/// </summary>
    	public DateTime StartTime
    	{
      		get; private set;
    	}
	}
}
