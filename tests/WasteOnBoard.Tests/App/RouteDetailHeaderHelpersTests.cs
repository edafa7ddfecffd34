using System;
using System.Globalization;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Model;
using UIKit;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class RouteDetailHeaderHelpersTests
	{
		[Fact]
		public void ARouteLabelMovesToItsNewMarginsAndARestartClearsTheJobsProgress()
		{
			var label = new UILabel(new CGRect(20, 10, 100, 30));
			var margins = MarginHelper.GetMargins(label.Frame);
			margins.Left = 123;
			label.ChangeMarginContraints(label.Constraints, margins);
			Assert.Equal(new CGRect(123, 10, 100, 30), label.Frame);

			DateTime? left = new DateTime(2020, 1, 2, 14, 5, 0);
			Assert.Equal("Updated 02:05 PM", TextConstants.Route.Updated.FormatInvariant(left.DateTimeToTimeStr(CultureInfo.InvariantCulture, "hh:mm tt")));

			var job = new Job { LeftTime = left, ExtraWaste = 2.5 };
			job.ClearSetupDetail();
			Assert.Null(job.LeftTime);
			Assert.Equal(0, job.ExtraWaste);
		}
	}
}
