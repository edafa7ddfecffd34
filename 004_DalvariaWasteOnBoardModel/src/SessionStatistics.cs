using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.Settings;

namespace Dalvaria.WasteOnBoard.Model
{
	[Serializable]
	public class SessionStatistics
	{
		[NonSerialized, System.Xml.Serialization.XmlIgnore]
		public readonly Session Session;
		
		public SessionStatisticsItem Jobs;
		
		public List<SessionStatisticsItem> Bins;
		
		public double TravelDistance;
		
		public float TotalWeightTipped;

		public SessionStatistics(Session session)
		{
			Session = session;
		}

		void OnUpdated()
        {
            var handler = Updated;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

		public event EventHandler Updated;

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
			if (Session.OnboardBins != null)
			{
				foreach (var bin in Session.OnboardBins)
				{
					SessionStatisticsItem single;
					// Onboard bins count only toward the scheduled count of their type.
					if (!binTypeStatis.TryGetValue(bin.BinType, out single))
					{
						single = new SessionStatisticsItem { Id = bin.BinType, Name = bin.BinTypeDesc };
						binTypeStatis.Add(bin.BinType, single);
					}

					single.ScheduledCount++;
				}
			}

            TotalWeightTipped = 0;
            foreach (var mvmt in Session.BinMovements)
            {
                // Throws if the truck has no action for the movement's code.
                var action = Session.Truck.BinMovementActions[mvmt.ActionCode];
                // Movements that do not lift, or that also empty, are left out of the tipped
                // weight.
                var free = !action.IsLifting || action.IsEmptying;

                if (!mvmt.IsPickup && !free)//normal dump
                    TotalWeightTipped += mvmt.BinWeightFloat;
            }

		    // With no job in progress, the previous distance is kept.
		    if (Session.JobInProgress != null)
				TravelDistance = Session.JobInProgress.EndOdometer - Session.StartOdometer;


			Bins = new List<SessionStatisticsItem>(binTypeStatis.Values);

			OnUpdated();
		}

		void UpdateJob(Job job, Dictionary<string, SessionStatisticsItem> binTypeStatis)
		{
			// The bin type of the bin item takes precedence over the job's own type. Jobs with no
			// bin type are counted only in Jobs.
			var binType = job.BinItem !=null? job.BinItem.BinTypeId: job.BinType;

			SessionStatisticsItem single;
			if (binType == null)
			{
				Jobs.ScheduledCount++;
				return;
			}

			if (!binTypeStatis.TryGetValue(binType, out single))
			{
				single = new SessionStatisticsItem { Id = binType, Name = job.BinTypeDesc};
				binTypeStatis.Add(binType, single);
			}

			single.ScheduledCount++;
			switch (job.Status)
			{
				case JobStatus.Completed:
					single.CompletedCount++;
					break;
				case JobStatus.Failed:
					single.FailedCount++;
					break;
				// Pending and any unknown status are both counted as pending.
				case JobStatus.Pending:
				default:
					single.PendingCount++;
					break;

			}
		}

		void UpdateExtraJob(Job job, Dictionary<string, SessionStatisticsItem> binTypeStatis)
		{
			var binType = job.BinItem != null ? job.BinItem.BinTypeId : job.BinType;

			SessionStatisticsItem single;
			if (binType == null)
			{
				Jobs.ExtraCount++;
				return;
			}

			if (!binTypeStatis.TryGetValue(binType, out single))
			{
				single = new SessionStatisticsItem { Id = binType, Name = job.BinTypeDesc };
				binTypeStatis.Add(binType, single);
			}

			single.ExtraCount++;
			switch (job.Status)
			{
				case JobStatus.Completed:
					single.CompletedExtraCount++;
					break;
				case JobStatus.Failed:
					single.FailedExtraCount++;
					break;
				case JobStatus.Pending:
				default:
					single.PendingExtraCount++;
					break;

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
