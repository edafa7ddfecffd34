/*
 * Event data naming a co-driver to remove, as a string, with a driver sequence number; both fixed
 * at construction.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
	public class RemoveCoDriverEventArgs : EventArgs
	{
    	public RemoveCoDriverEventArgs(string driver, int driverSequenceNumber)
    	{
    		Driver = driver;
    		DriverSequenceNumber = driverSequenceNumber;
    	}

    	public string Driver
    	{
      		get; private set;
    	}

    	public int DriverSequenceNumber
    	{
      		get; private set;
    	}
	}
}
