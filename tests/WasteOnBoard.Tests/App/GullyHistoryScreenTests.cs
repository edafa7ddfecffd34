/*
 * Builds the gully history screen over a session with one reported gully and reads its table rows.
 * The gully has three reasons, two of them the same. The table source groups the reasons and shows
 * each with its count.
 */
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Gully;
using Foundation;
using WasteOnBoard.Gully;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class GullyHistoryScreenTests
	{
		[Fact]
		public void TheHistoryCountsEachReasonOfTheReportedGullyAndSortsTheNamedReasonsLast()
		{
			var session = new Session(FakeSessionDal.Create());
			// Three reasons reported: BrokenCover twice and RootGrowth once.
			session.ReportGully(new Dalvaria.WasteOnBoard.Model.Gully.Gully {
				Reasons = new List<GullyReason> {
					new GullyReason { Reason = GullyReasonType.BrokenCover },
					new GullyReason { Reason = GullyReasonType.RootGrowth },
					new GullyReason { Reason = GullyReasonType.BrokenCover }
				}
			});

			var controller = new GullyHistoryTableViewController { Job = new Job(), Session = session };
			var table = controller.TableView;
			// Reading View loads the controller, after which its table has the history source.
			var _ = controller.View;

			Assert.IsType<HistoryTableSource>(table.Source);
			// The three reasons collapse into two rows. RootGrowth is listed first with a count of
			// 1, then BrokenCover with 2.
			Assert.Equal(2, (int)table.Source.RowsInSection(table, 0));
			var first = table.Source.GetCell(table, NSIndexPath.FromRowSection(0, 0));
			var second = table.Source.GetCell(table, NSIndexPath.FromRowSection(1, 0));
			Assert.Equal("RootGrowth", first.TextLabel.Text);
			Assert.Equal("1", first.DetailTextLabel.Text);
			Assert.Equal("BrokenCover", second.TextLabel.Text);
			Assert.Equal("2", second.DetailTextLabel.Text);
		}
	}
}
