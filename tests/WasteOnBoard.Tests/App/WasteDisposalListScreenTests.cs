using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Foundation;
using WasteOnBoard.Tests.Model;
using WasteOnBoard.WasteDisposalList;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class WasteDisposalListScreenTests
	{
		[Fact]
		public void TheListShowsACaptionRowAndTheSessionsDisposalsInTheOrderTheyWereMade()
		{
			var session = new Session(FakeSessionDal.Create());
			session.WasteDisposalModel.AddInformation(new WasteDisposalInformation { WasteDisposalType = WasteDisposalType.Homebase });
			session.WasteDisposalModel.AddInformation(new WasteDisposalInformation { WasteDisposalType = WasteDisposalType.External });

			var controller = new WasteDisposalListViewController { Session = session };
			var _ = controller.View;
			var table = controller.TableView;

			Assert.Equal(1, (int)table.Source.RowsInSection(table, 0));
			Assert.Equal(2, (int)table.Source.RowsInSection(table, 1));
			Assert.Equal("Homebase", table.Source.GetCell(table, NSIndexPath.FromRowSection(0, 1)).TextLabel.Text);
			Assert.Equal("External", table.Source.GetCell(table, NSIndexPath.FromRowSection(1, 1)).TextLabel.Text);
		}
	}
}
