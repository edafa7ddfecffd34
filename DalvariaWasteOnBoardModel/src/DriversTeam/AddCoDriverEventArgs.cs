/*
 * Event data naming a driver, as a string, and a driver sequence number, both fixed at
 * construction.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
	public class AddCoDriverEventArgs : EventArgs
	{
    	public AddCoDriverEventArgs(string driver, int driverSequenceNumber)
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
