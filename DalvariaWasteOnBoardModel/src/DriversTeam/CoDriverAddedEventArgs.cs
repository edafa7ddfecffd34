/*
 * Event data reporting whether adding a co-driver succeeded, with the Driver object involved and
 * an error message, all set once by the constructor and read-only afterwards.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
	public class CoDriverAddedEventArgs : EventArgs
	{
    	public CoDriverAddedEventArgs(bool isSuccesfullyAdded, Driver driver, string errorMessage)
    	{
    		IsSuccesfullyAdded = isSuccesfullyAdded;
    		Driver = driver;
    		ErrorMessage = errorMessage;
    	}

		public bool IsSuccesfullyAdded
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
