using System;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
	/// <summary>
	/// Result of one driver's break request, with the driver and the place.
	/// </summary>
	public class DriverBreakResultEventArgs : EventArgs
	{
    	public DriverBreakResultEventArgs(bool isSucces, Driver driver, bool atHomeBase)
    	{
    		IsSucces = isSucces;
    		Driver = driver;
    		AtHomeBase = atHomeBase;
    	}

    	public bool IsSucces
    	{ 
      		get; private set;
    	}

    	public Driver Driver
    	{
      		get; private set;
    	}

    	public bool AtHomeBase
    	{
      		get; private set;
    	}

    	/// <summary>The break as registered, with the back office's error if it was refused.</summary>
    	public DriverBreak DriverBreak { get; set; }
	}
}
