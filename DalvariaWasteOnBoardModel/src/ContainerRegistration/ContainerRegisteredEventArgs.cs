/*
 * Event data reporting the outcome of registering a container: a success flag, the container
 * number and an optional error type, all fixed at construction.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.ContainerRegistration
{
	public class ContainerRegisteredEventArgs : EventArgs
	{
    	public ContainerRegisteredEventArgs(bool result, string containerNumber, ContainerRegistrationErrorType? errorType)
    	{
    		Result = result;
    		ContainerNumber = containerNumber;
    		ErrorType = errorType;
    	}

    	public bool Result
    	{
      		get; private set;
    	}

    	public string ContainerNumber
    	{
      		get; private set;
    	}

    	/// <summary>
    	/// Nullable, so null here means no error type was supplied.
    	/// </summary>
    	public ContainerRegistrationErrorType? ErrorType
    	{
      		get; private set;
    	}
	}
}
