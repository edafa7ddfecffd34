/*
 * Covers the bins-on-board list and its record editor. A bin put on the truck at location D1 is
 * added through the session's BinManager. The list is pushed on a navigation controller, and its
 * header and rows are read back. Selecting the row pushes the editor, and its save button records
 * a further movement and pops back to the list.
 */
using System.Linq;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Foundation;
using UIKit;
using WasteOnBoard.BinSerialTracking;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class BinListScreenTests
	{
		[Fact]
		public void ABinOnBoardIsListedAndItsMoveIsSavedThroughTheEditor()
		{
			// Sets a plain context for code that captures the current context.
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(FakeSessionDal.Create());
			// The app delegate's session is set as well as the list's, for code that reaches the
			// session through the delegate.
			new AppDelegateCommon().Session = session;
			var bin = new BinItem(new BinMovement(BinMovementAction.PutOnTheTruck) { LocationId = "D1" }) { SerialNum = "B100" };
			session.BinManager.AddNewBin(bin);

			var list = new BinListViewController { Session = session };
			var nav = Shown.Navigation();
			nav.PushViewController(list, false);
			// Called directly because no real layout pass runs; this is when the header button
			// gets its count.
			list.ViewDidLayoutSubviews();
			Assert.Equal("Bin on Board (1)", list.View.Subviews.OfType<UIButton>().First().Title(UIControlState.Normal));
			var table = list.View.Subviews.OfType<UITableView>().Single();
			// Reloaded so CellAt has cells to return.
			table.ReloadData();
			Assert.Equal("B100", table.CellAt(NSIndexPath.FromRowSection(0, 0)).TextLabel.Text);
			// Section 0 holds the bin on board; section 1 has no rows for this bin.
			Assert.Equal(0, (int)table.NumberOfRowsInSection(1));

			table.SendRowSelected(NSIndexPath.FromRowSection(0, 0));
			var editor = Assert.IsType<RecordEditorViewController>(nav.TopViewController);
			Assert.Equal("B100", editor.View.Subviews.OfType<UITextField>().Single().Text);

			editor.NavigationItem.RightBarButtonItem.SendClicked();
			Assert.Same(list, nav.TopViewController);
			// Saving the unchanged record adds a second movement with an id, at the same location,
			// D1, and the bin is still found on board.
			Assert.Equal(2, bin.Movements.Count);
			Assert.NotNull(bin.LastMovement.Id);
			Assert.Equal("D1", bin.LastMovement.LocationId);
			Assert.True(session.FindBinBySerialNumber("B100").IsOnBoard);
		}
	}
}
