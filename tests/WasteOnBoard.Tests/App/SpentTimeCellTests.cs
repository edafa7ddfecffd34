/*
 * Loads SpentTimeCell from its nib, fills it from a job with an actual start and spent time, and
 * checks its three labels. It then taps the cell's first button inside a window and finds the time
 * picker added to the root controller's view. A picked time must replace the start's time of day
 * while the job's day stays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using Foundation;
using UIKit;
using WasteOnBoard.JobDetail;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class SpentTimeCellTests
	{
		[Fact]
		public void TheCellShowsTheJobsActualTimesAndAPickedStartTimeIsStored()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(FakeSessionDal.Create());
			var job = new Job { RouteId = 1, Extra = new JobExtra { ActualStartTime = new DateTime(2026, 3, 2, 7, 15, 0), ActualSpentTime = TimeSpan.FromMinutes(135) } };
			session.Jobs.Add(job);

			var cell = UINib.FromName("SpentTimeCell", null).Instantiate(null, null).OfType<SpentTimeCell>().Single();
			cell.Update(session, job);
			// A start of 07:15 shows as 07:15, and 135 minutes spent shows as 02:15. The middle
			// label reads 00:00 for this job.
			Assert.Equal(new[] { "07:15", "00:00", "02:15" }, cell.Subviews.OfType<UILabel>().Select(l => l.Text));

			var window = new UIWindow(UIScreen.MainScreen.Bounds) { RootViewController = new UIViewController() };
			window.AddSubview(cell);
			cell.Subviews.OfType<UIButton>().First().SendActionForControlEvents(UIControlEvent.TouchUpInside);
			// The picker is taken as the last subview of the root controller's view, then searched
			// for its UIDatePicker.
			var pickerView = window.RootViewController.View.Subviews.Last();
			var datePicker = Descendants(pickerView).OfType<UIDatePicker>().Single();
			Assert.Equal(UIDatePickerMode.Time, datePicker.Mode);

			// The picker holds today at 08:40, yet the stored start keeps the job's own day with
			// 08:40. Only the time of day is taken from the picker.
			datePicker.Date = (NSDate)DateTime.Today.AddHours(8).AddMinutes(40);
			datePicker.SendActionForControlEvents(UIControlEvent.ValueChanged);
			Assert.Equal(new DateTime(2026, 3, 2, 8, 40, 0), job.Extra.ActualStartTime);
		}

		/// <summary>
		/// Yields every view below the given one, each before its own descendants.
		/// </summary>
		static IEnumerable<UIView> Descendants(UIView view)
		{
			return view.Subviews.SelectMany(v => new[] { v }.Concat(Descendants(v)));
		}
	}
}
