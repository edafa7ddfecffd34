using System;
using System.Threading;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Util.Network
{
	public class FileTask
	{
		private string LogSource;
		private string m_remote;
		private string m_local;
		/// <summary>
		/// Write-only total byte count; progress can be compared against the finished count read
		/// through its getter.
		/// </summary>
		private long m_total;
		private long m_finishedByte;
		private bool m_cached;
		private TaskStatus m_status;
		private int m_priority;
		private Exception m_error;

		public FileTask(string remoteFile, string localFile)
		{
		}

		/// <summary>
		/// The path of the remote file.
		/// </summary>
		/// <value>The name of the remote file.</value>
		public string RemoteFilename { get { return m_remote; } private set { m_remote = value; } }
		
		/// <summary>
		/// Gets the name of the local file.
		/// </summary>
		/// <value>The name of the local file.</value>
		public string LocalFilename { get { return m_local; } private set { m_local = value; } }
		
		/// <summary>
		/// Gets the total bytes to be downloaded.
		/// </summary>
		/// <value>The total.</value>
		public long TotalByte { set { m_total = value; } }

		/// <summary>
		/// Gets the finished bytes.
		/// </summary>
		/// <value>The finished byte.</value>
		public long FinishedByte { get { return m_finishedByte; } private set { m_finishedByte = value; } }

		/// <summary>
		/// Gets a value indicating whether this <see cref="Dalvaria.WasteOnBoard.Util.Network.FileTask"/> is cached.
		/// </summary>
		/// <value><c>true</c> if cached; otherwise, <c>false</c>.</value>
		public bool Cached { set { m_cached = value; } }

		public DateTime CreationTime { set; get; }

		public DateTime StartTime { set; get; }
		
		public DateTime FinishTime { set; get; }
		
		public DateTime LastSyncTime { set; get; }

		public TaskStatus Status
		{
			get { return m_status; }
			// Only code in this assembly can change the status or the error, so outside callers
			// observe them but never set them.
			internal set { m_status = value; }
		}
		
		public int Priority { set { m_priority = value; } }

		private void OnUpdated()
		{
		}

		public event EventHandler Updated;

		public Exception Error
		{
			get { return m_error; }
			internal set { m_error = value; }
		}

		public void Process()
		{
		}

		public void Cancel()
		{
		}

		public void Pause()
		{
		}
	}

	public class DownloadManager : IDisposable
	{
		/// <summary>
		/// Static and shared by every manager instance in the process.
		/// </summary>
		static int _globalCount = 0;

		private string m_name;
		private string LogSource;
		/// <summary>
		/// The queue is readonly; it is replaced never, only changed, and the lock object beside it
		/// guards those changes.
		/// </summary>
		private readonly List<FileTask> m_queue;
		private readonly object m_locker;
		private bool m_isQueueRunning;

		private Statistics m_statis;
		private System.Threading.Timer m_batchUpdateTimer;
		private int m_batchUpdateInterval;
		/// <summary>
		/// Tasks that reported changes are collected here and handed out together when the batch
		/// timer fires rather than one event per change.
		/// </summary>
		private List<FileTask> m_updatedTasks;
		/// <summary>
		/// Limit on tasks running at once; the running count is exposed read-only beside it.
		/// </summary>
		private int m_maxConcurrentTask;
		private int m_runningTaskCount;

		/// <summary>
		/// Plain public counters with no locking of their own.
		/// </summary>
		public class Statistics
		{
			public int TotalCount;
			public int CompletedCount;
			public int FailedCount;
			public int CancelledCount;
		}

		public DownloadManager()
		{
		}
		
		public string Name { set { m_name = value; } }

		public void Dispose()
		{
		}

		public void ResetStatistics()
		{
		}

		public event EventHandler<TaskUpdatedEventArgs> TaskUpdated;

		private void OnTaskUpdated(FileTask task)
		{
		}

		private void OnBatchUpdateCabllback(object state)
		{
		}

		private void OnTaskAdded(FileTask task)
		{
		}

		private void OnTaskRemoved(FileTask task)
		{
		}

		private void HandleTaskUpdated(object sender, EventArgs e)
		{
		}

		public void AddTask(FileTask task)
		{
		}

		/// <summary>
		/// One overload finds the task by its remote path, the other takes the task itself.
		/// </summary>
		public void CancelAsync(string remoteFile)
		{
		}

		public void CancelAsync(FileTask task)
		{
		}

		public void CancelAll()
		{
		}

		public void Pause(string filename)
		{
		}

		public void Pause(FileTask task)
		{
		}

		public event EventHandler RunningStatusChanged;

		/// <summary>
		/// Gets a value indicating whether this <see cref="Dalvaria.WasteOnBoard.Util.Network.DownloadManager"/> is running.
		/// </summary>
		/// <value><c>true</c> if is running; otherwise, <c>false</c>.</value>
		public bool IsRunning { private set; get; }

		public void Run()
		{
		}

		/// <summary>
		/// Pause the current downloading tasks and leave the remaining waiting in the queue.
		/// </summary>
		public void Pause()
		{
		}

		public int MaxConcurrentTask { set { m_maxConcurrentTask = value; } }

		public int RunningTaskCount { get { return m_runningTaskCount; } }

		private void ProcessQueue()
		{
		}

		private void DoProcessTask(object state)
		{
		}
	}
}
