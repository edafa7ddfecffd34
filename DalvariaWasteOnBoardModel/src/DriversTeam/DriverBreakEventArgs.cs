/*
 * Event data for one driver's break: the Driver, whether the break is at home base and whether to
 * update the start time, all fixed at construction.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
	public class DriverBreakEventArgs : EventArgs
	{
    	/// <summary>
    	/// Delegates to the three-argument constructor with updateStartTime set to false.
    	/// </summary>
    	public DriverBreakEventArgs(Driver driver, bool atHomeBase)
    		: this(driver, atHomeBase, false)
    	{
    	}

    	public DriverBreakEventArgs(Driver driver, bool atHomeBase, bool updateStartTime)
    	{
    		Driver = driver;
    		AtHomeBase = atHomeBase;
    		UpdateStartTime = updateStartTime;
    	}

    	public Driver Driver
    	{
      		get; private set;
    	}

    	public bool AtHomeBase
    	{
      		get; private set;
    	}

    	public bool UpdateStartTime
    	{ 
      		get; private set;
    	}

    	/// <summary>The break the driver is picked for.</summary>
    	public DriverBreak DriverBreak { get; set; }

    	/// <summary>Where the picked driver accepts the break.</summary>
    	public Uri UriAcceptDriver { get; set; }
	}
}
