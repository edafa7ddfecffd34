/*
 * Event data describing a container registration about to be made: the job, the container number,
 * the pickup type and an AfterReject value, each fixed when the event is built and read-only
 * afterwards.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.ContainerRegistration
{
	public class ContainerRegisteringEventArgs : EventArgs
	{
    	public ContainerRegisteringEventArgs(Job job, string containerNumber, ContainerPickupType containerPickupType, AfterReject afterReject)
    	{
    		Job = job;
    		ContainerNumber = containerNumber;
    		ContainerPickupType = containerPickupType;
    		AfterReject = afterReject;
    	}

    	public Job Job
    	{
      		get; private set;
    	}

    	public string ContainerNumber
    	{
      		get; private set;
    	}

    	public ContainerPickupType ContainerPickupType
    	{
      		get; private set;
    	}

    	public AfterReject AfterReject
    	{
      		get; private set;
    	}
	}
}
