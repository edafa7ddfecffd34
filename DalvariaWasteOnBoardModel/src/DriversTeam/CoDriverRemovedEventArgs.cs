/*
 * Event data reporting whether a co-driver removal succeeded, carrying the Driver object and an
 * error message; all three values are fixed at construction.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
	public class CoDriverRemovedEventArgs : EventArgs
	{
    	public CoDriverRemovedEventArgs(bool isSuccesfullyRemoved, Driver driver, string errorMessage)
    	{
    		IsSuccesfullyRemoved = isSuccesfullyRemoved;
    		Driver = driver;
    		ErrorMessage = errorMessage;
    	}

	    public bool IsSuccesfullyRemoved
	    {
      		get; private set;
    	}

    	public Driver Driver
    	{
      		get; private set;
    	}

    	public string ErrorMessage
    	{
      		get; private set;
    	}
	}
}
