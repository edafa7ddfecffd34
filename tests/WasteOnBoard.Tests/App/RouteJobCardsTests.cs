/*
 * Sorts a check-in card and two route job cards by SortKey and expects the check-in card first,
 * then the jobs by Sequence. A job with sequence 3 must precede one with 12, although "12" sorts
 * before "3" as text, so SortKey is not the bare sequence number. The test then checks that an
 * instruction card reports a change of InstructionType and that a progress cell keeps its value.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using WasteOnBoard.RouteDetail;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class RouteJobCardsTests
	{
		[Fact]
		public void RouteCardsSortByJobSequenceWithTheCheckInFirst()
		{
			var late = new Job { Sequence = 12, CustName = "Late" };
			var early = new Job { Sequence = 3, CustName = "Early" };
			var cards = new List<ISortableCardItem> { new InstructionCell(late, false), new WasteSectionCell(early) };
			cards.Insert(0, new InstructionSendCheckInCell(new List<ICheckInJob> { late, early }));
			// Comparer<string>.Default compares the keys as strings, so the order comes from
			// SortKey alone.
			cards.Sort((a, b) => Comparer<string>.Default.Compare(a.SortKey, b.SortKey));

			Assert.IsType<InstructionSendCheckInCell>(cards[0]);
			Assert.Equal("2 / 2", ((InstructionSendCheckInCell)cards[0]).TextLabel.Text);
			Assert.Equal(new[] { "Early", "Late" }, cards.Skip(1).Cast<RouteJobCell>().Select(c => c.Job.CustName));

			var updated = 0;
			var instruction = (InstructionCell)cards[2];
			instruction.CardItemUpdated += (s, e) => updated++;
			instruction.InstructionType = InstructionType.ScheduledJob;
			// Setting InstructionType raises CardItemUpdated exactly once.
			Assert.Equal(1, updated);

			var progress = new ProgressCell();
			progress.SetProgress(50);
			// The progress given as 50 is read back as the float 50.
			Assert.Equal(50f, progress.Progress);
		}
	}
}
