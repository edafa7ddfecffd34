/*
 * Event data types raised around data synchronisation and remote job updates;
 * JobRemoteUpdateRequestedEventArgs carries a job operation collection, fixed at construction.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model
{
	public class DataSyncStartedEventArgs : EventArgs
	{
		public DataSyncStartedEventArgs(string msg)
		{
		}
	}

	public class DataSyncEndedEventArgs : EventArgs
	{
		public DataSyncEndedEventArgs(string msg, Exception error)
		{
		}

		public DataSyncEndedEventArgs(string msg, Exception error, bool forceSave)
		{
		}
	}

	public class JobRemoteUpdateRequestedEventArgs : EventArgs
	{
		public JobRemoteUpdateRequestedEventArgs(JobOperationCollection operations)
		{
			Operations = operations;
		}

		public JobOperationCollection Operations { get; private set; }
	}


	public class JobsOperationsArgs : EventArgs
	{
		/// <summary>
		/// Internal, so only code inside this assembly can create this event data.
		/// </summary>
		internal JobsOperationsArgs(JobOperationCollection ops)
		{
		}
	}
}
