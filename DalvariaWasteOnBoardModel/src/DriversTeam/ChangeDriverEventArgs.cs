using System;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
	/// <summary>
	/// Change a driver for current vehicle
	/// </summary>
	public class ChangeDriverEventArgs : EventArgs
	{
    	/// <summary>
    	/// The sequence number picks which team driver takes over.
    	/// </summary>
    	public ChangeDriverEventArgs(int driverSequenceNumber)
    	{
    		DriverSequenceNumber = driverSequenceNumber;
    	}
    	/// <summary>
    	/// Gets the driver sequence number.
    	/// </summary>
    	public int DriverSequenceNumber
    	{
      		get; private set;
    	}
	}
}
