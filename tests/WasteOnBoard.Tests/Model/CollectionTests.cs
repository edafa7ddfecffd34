using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;
using Xunit;

namespace WasteOnBoard.Tests.Model
{
	public class CollectionTests
	{
		[Fact]
		public void AddingAJobRaisesCollectionUpdated()
		{
			var jobs = new JobCollection();
			var updates = new List<CollectionUpdatedArgs>();
			jobs.CollectionUpdated += (sender, e) => updates.Add(e);
			var job = new Job { JobNumber = "1" };

			jobs.Add(job);

			Assert.Single(updates);
			Assert.Equal(CollectionUpdateType.Inserted, updates[0].Type);
			Assert.Same(job, updates[0].NewItem);
			Assert.Same(job, jobs[0]);
		}

		[Fact]
		public void AReloadRaisesOneReloadedNotice()
		{
			var jobs = new JobCollection();
			var updates = new List<CollectionUpdateType>();
			jobs.CollectionUpdated += (sender, e) => updates.Add(e.Type);

			jobs.RePopulateList(new[] { new Job(), new Job(), new Job() });

			Assert.Equal(CollectionUpdateType.Reloaded, Assert.Single(updates));
			Assert.Equal(3, jobs.Count);
		}

		[Fact]
		public void AJobPropertyChangeIsReportedThroughItsCollection()
		{
			var jobs = new JobCollection();
			var job = new Job();
			jobs.Add(job);
			var names = new List<string>();
			jobs.ItemPropertyUpdated += (sender, e) => { Assert.Same(job, e.Item); names.Add(e.PropertyName); };

			job.Sequence = 4;
			job.Sequence = 4;

			Assert.Equal(new[] { "Sequence", "SequenceDisplay" }, names);
		}
	}
}
