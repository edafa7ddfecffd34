/*
 * Event data reporting whether a change of the driver team succeeded, with the sequence number
 * affected and an error message, all fixed at construction.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
	public class DriverTeamChangedEventArgs : EventArgs
	{
    	public DriverTeamChangedEventArgs(bool isSuccesfullyChanged, int sequenceNumber, string errorMessage)
    	{
    		IsSuccesfullyChanged = isSuccesfullyChanged;
    		SequenceNumber = sequenceNumber;
    		ErrorMessage = errorMessage;
    	}

    	public bool IsSuccesfullyChanged
    	{
      		get; private set;
    	}

    	public int SequenceNumber
    	{
      		get; private set;
    	}

    	public string ErrorMessage
    	{
      		get; private set;
    	}
	}
}
