using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using TaskStatus = System.Threading.Tasks.TaskStatus;

    namespace Dalvaria.WasteOnBoard.Util.Network
{
    /// <summary>
    /// Event data listing the file tasks that changed.
    /// </summary>
    public class TaskUpdatedEventArgs : EventArgs
    {
        public TaskUpdatedEventArgs(List<FileTask> tasks)
        {
        }

        public DateTime UpdatedTime
        {
            get;
            // Only this class sets the time of the update.
            private set;
        }
    }
}
