using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using Foundation;
using UIKit;
using WasteOnBoard.JobDetail;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class TimeSpentSectionTests
	{
		[Fact]
		public void TheSectionShowsTheJobsTimesAndDonePutsThePickedTimesInThem()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(FakeSessionDal.Create());
			var job = new Job { RouteId = 1, Extra = new JobExtra { ActualStartTime = new DateTime(2026, 3, 2, 7, 15, 0), ActualEndTime = new DateTime(2026, 3, 2, 9, 30, 0), ActualSpentTime = TimeSpan.FromMinutes(135) } };
			session.Jobs.Add(job);
			Assert.True(job.TimeSpentByTimestamps);

			var section = new TimeSpentViewController();
			Assert.Contains(section.View, section.GetCell().ContentView.Subviews);
			section.Update(session, job);
			var labels = section.View.Subviews.OfType<UILabel>().ToList();
			Assert.Equal("02:15:00", labels[2].Text);

			section.View.Subviews.OfType<UIButton>().Last().SendActionForControlEvents(UIControlEvent.TouchUpInside);
			var popover = (UIPopoverController)typeof(TimeSpentViewController).GetField("m_popOver", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(section);
			var picker = (WasteOnBoard.SimplePickerView)popover.ContentViewController;
			var datePicker = picker.View.Subviews.OfType<UIDatePicker>().Single();
			Assert.Equal(TimeSpan.FromMinutes(135).TotalSeconds, datePicker.CountDownDuration);

			datePicker.CountDownDuration = TimeSpan.FromMinutes(165).TotalSeconds;
			picker.View.Subviews.OfType<UIToolbar>().Single().Items.Last().SendClicked();
			Assert.Equal("02:45:00", labels[2].Text);
			Assert.False(popover.PopoverVisible);

			// A new start time keeps the label's date and, for a job timed by its timestamps, sets the spent time.
			section.View.Subviews.OfType<UIButton>().First().SendActionForControlEvents(UIControlEvent.TouchUpInside);
			popover = (UIPopoverController)typeof(TimeSpentViewController).GetField("m_popOver", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(section);
			picker = (WasteOnBoard.SimplePickerView)popover.ContentViewController;
			picker.View.Subviews.OfType<UIDatePicker>().Single().Date = (NSDate)new DateTime(2026, 3, 2, 8, 0, 0, DateTimeKind.Local);
			picker.View.Subviews.OfType<UIToolbar>().Single().Items.Last().SendClicked();
			Assert.Equal(new DateTime(2026, 3, 2, 8, 0, 0).ToString("g"), labels[0].Text);
			Assert.Equal("01:30:00", labels[2].Text);
		}
	}
}
