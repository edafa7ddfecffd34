/*
 * Event data for a team break: a home-base flag, an update-start-time flag and a start time, fixed
 * at construction.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
	public class TeamBreakEventArgs : EventArgs
	{
    	/// <summary>
    	/// Chains to the next overload with updateStartTime false, which in turn fills StartTime
    	/// with DateTime.Now.
    	/// </summary>
    	public TeamBreakEventArgs(bool atHomeBase)
    		: this(atHomeBase, false)
    	{
    	}

    	public TeamBreakEventArgs(bool atHomeBase, bool updateStartTime)
    		: this(atHomeBase, updateStartTime, DateTime.Now)
    	{
    	}

    	public TeamBreakEventArgs(bool atHomeBase, bool updateStartTime, DateTime startTime)
    	{
    		AtHomeBase = atHomeBase;
    		UpdateStartTime = updateStartTime;
    		StartTime = startTime;
    	}

    	public bool AtHomeBase
    	{
      		get; private set;
    	}

    	public bool UpdateStartTime
    	{ 
      		get; private set;
    	}

    	public DateTime StartTime
    	{
      		get; private set;
    	}
	}
}
