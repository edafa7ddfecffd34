using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvaria.WasteOnBoard.Model
{
	[Serializable]
	public class SessionStatistics
	{
		/// <summary>
		/// Kept with the statistics, so a restored session's statistics still read its jobs.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public readonly Session Session;
		
		public SessionStatisticsItem Jobs;
		
		public List<SessionStatisticsItem> Bins;
		
		public double TravelDistance;
		
		public float TotalWeightTipped;

		/// <summary>
		/// Minutes driven so far: the run's time since it started less the time spent on its jobs.
		/// </summary>
		public int JogRouteTimeMins
		{
			get
			{
				if (Session.RunStartTime == null)
					return 0;
				var onJobs = Session.Jobs.Where(j => j.Extra != null).Sum(j => j.Extra.ActualSpentTime.TotalMinutes);
				return Math.Max(0, (int)((DateTime.Now - Session.RunStartTime.Value).TotalMinutes - onJobs));
			}
		}

		public SessionStatistics(Session session)
		{
			Session = session;
			Jobs = new SessionStatisticsItem();
			// A new session's statistics follow its jobs from the start; a restored one hooks up
			// when it resumes.
			HookupEvent();
		}

		void OnUpdated()
        {
            var handler = Updated;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

		[field: NonSerialized]
		public event EventHandler Updated;

		/// <summary>
		/// From now on the statistics follow every change of the session's jobs.
		/// </summary>
		public void HookupEvent()
		{
			Session.Jobs.CollectionUpdated += (sender, e) => Update();
			Session.Jobs.ItemPropertyUpdated += (sender, e) => Update();
			Session.TipRecords.CollectionUpdated += (sender, e) => Update();
			Session.FuelStopRecords.CollectionUpdated += (sender, e) => Update();
		}

		/// <summary>
		/// Rebuilds the per-bin-type counts from scratch on every call; Jobs must not be null.
		/// </summary>
		public void Update()
		{
			var binTypeStatis = new Dictionary<string, SessionStatisticsItem>();
			Jobs.Reset();

			if (Session.Jobs != null)
			{
				// ExtraJobs is read only when Jobs is not null, and it must not be null itself.
				foreach (var job in Session.Jobs) UpdateJob(job, binTypeStatis);
				foreach (var job in Session.ExtraJobs) UpdateExtraJob(job, binTypeStatis);
			} 
			if (Session.BinManager != null)
			{
				// A bin put on board with no type yet is counted by none.
				foreach (var bin in Session.BinManager.BinsOnBoard.Where(b => b.BinTypeId != null))
				{
					SessionStatisticsItem single;
					// Onboard bins count only toward the scheduled count of their type; the type's
					// name comes from the session's bin type codes.
					if (!binTypeStatis.TryGetValue(bin.BinTypeId, out single))
					{
						var binType = Session.BinTypes == null ? null : Session.BinTypes.Find(c => c.Id == bin.BinTypeId);
						single = new SessionStatisticsItem { Id = bin.BinTypeId, Name = binType == null ? bin.BinTypeId : binType.Description };
						binTypeStatis.Add(bin.BinTypeId, single);
					}

					single.ScheduledCount++;
				}
			}

            TotalWeightTipped = 0;
            // The tipped weight is the net weight of every tip record of the session.
            if (Session.TipRecords != null)
                foreach (var tip in Session.TipRecords)
                    TotalWeightTipped += tip.WeightNet;

		    // With no job in progress, the previous distance is kept.
		    if (Session.JobInProgress != null)
				TravelDistance = Session.JobInProgress.EndOdometer - Session.StartOdometer;


			Bins = new List<SessionStatisticsItem>(binTypeStatis.Values);

			OnUpdated();
		}

		/// <summary>
		/// The day's figures (Jobs, which the home screens show) and, for a job with a container
		/// (bin) type, that type's.
		/// </summary>
		IEnumerable<SessionStatisticsItem> ItemsOf(Job job, Dictionary<string, SessionStatisticsItem> binTypeStatis)
		{
			yield return Jobs;
			var binType = job.ContainerType;
			if (binType == null)
				yield break;

			SessionStatisticsItem single;
			if (!binTypeStatis.TryGetValue(binType, out single))
			{
				single = new SessionStatisticsItem { Id = binType, Name = job.ContainerDesc};
				binTypeStatis.Add(binType, single);
			}
			yield return single;
		}

		void UpdateJob(Job job, Dictionary<string, SessionStatisticsItem> binTypeStatis)
		{
			foreach (var single in ItemsOf(job, binTypeStatis))
			{
				single.ScheduledCount++;
				switch (job.JobStatus)
				{
					case JobStatus.Completed:
						single.CompletedCount++;
						break;
					case JobStatus.Failed:
						single.FailedCount++;
						break;
					// Pending and any unknown status are both counted as pending.
					case JobStatus.PendingToAdd:
					default:
						single.PendingCount++;
						break;

				}
			}
		}

		void UpdateExtraJob(Job job, Dictionary<string, SessionStatisticsItem> binTypeStatis)
		{
			foreach (var single in ItemsOf(job, binTypeStatis))
			{
				single.ExtraCount++;
				switch (job.JobStatus)
				{
					case JobStatus.Completed:
						single.CompletedExtraCount++;
						break;
					case JobStatus.Failed:
						single.FailedExtraCount++;
						break;
					case JobStatus.PendingToAdd:
					default:
						single.PendingExtraCount++;
						break;

				}
			}
		}
	}

	[Serializable]
	public class SessionStatisticsItem
	{
		public string Id;
		public string Name;
		
		public int ScheduledCount;
		
		public int CompletedCount;

		public int FailedCount;

		public int PendingCount;

		public int ExtraCount;

		public int CompletedExtraCount;

		public int FailedExtraCount;

		public int PendingExtraCount;

		public float CompletedPercentage
		{
			// With no scheduled jobs this returns 0 rather than dividing by zero; for example, 3
			// of 4 gives 0.75.
			get {return ScheduledCount > 0 ? (float) CompletedCount/(float) ScheduledCount : 0.0f; }
		}

		public float FailedPercentage
		{
			get { return ScheduledCount > 0 ? (float)FailedCount / (float)ScheduledCount : 0.0f; }
		}

		public void Reset()
		{
			ScheduledCount = CompletedCount = FailedCount = PendingCount = ExtraCount = CompletedExtraCount = FailedExtraCount = PendingExtraCount = 0;
		}
	}
}
