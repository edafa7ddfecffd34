using System.Collections.Generic;
using System.IO;
using System.Linq;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.CKSidebar;
using Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.UILib.MyTableView;
using Dalvaria.WasteOnBoard.UILib.SideTab;
using Dalvaria.WasteOnBoard.UILib.TruckList;
using Foundation;
using UIKit;
using Xunit;

namespace WasteOnBoard.Tests.UILib
{
	public class UILibTests
	{
		static T Find<T>(UIView view) where T : UIView =>
			view as T ?? view.Subviews.Select(Find<T>).FirstOrDefault(v => v != null);

		// The side tab bar switches content when another tab button is touched.
		[Fact]
		public void SideTabsSwitchToTheTouchedTab()
		{
			var tabs = new SideTabViewController ();
			var first = new SideTabItem (new UIButton { Tag = 0 }, new UIView (), ViewLocation.FullScreen);
			var second = new SideTabItem (new UIButton { Tag = 1 }, new UIView (), ViewLocation.FullScreen);
			tabs.AddTab (first);
			tabs.AddTab (second);
			SideTabItem newItem = null;
			tabs.SelectedItemChanged += (s, e) => newItem = e.NewItem;

			second.ButtonView.SendActionForControlEvents (UIControlEvent.TouchDownRepeat);

			Assert.Same (second, tabs.SelectedItem);
			Assert.Same (second, newItem);
			Assert.False (second.ButtonView.Enabled);
			Assert.True (first.ButtonView.Enabled);
			Assert.Same (second.ContentView, tabs.View.Subviews.Last ());
		}

		// A table of sections gives a row per entry, none for an empty section; in multiple mode a tap toggles the
		// row's selection. A row just added to a section can be scrolled to.
		[Fact]
		public void MyTableViewShowsARowPerEntryAndTogglesSelection()
		{
			var list = new MyTableView { SelectionMode = MyTableView.SelectionModes.Multiple };
			var section = new Section ("Checks", null, null);
			section.Rows.Add (new Row (new UIView (new CGRect (0, 0, 100, 40))) { Selectable = true });
			section.Rows.Add (new Row (new UIView (new CGRect (0, 0, 100, 40))) { Selectable = true });
			list.Sections.Add (section);
			list.Reload ();
			var table = Find<UITableView> (list);

			Assert.Equal (2, table.VisibleCells.Length);
			table.SendRowSelected (NSIndexPath.FromRowSection (1, 0));
			Assert.Same (section.Rows[1], Assert.Single (list.SelectedRows));
			table.SendRowSelected (NSIndexPath.FromRowSection (1, 0));
			Assert.Empty (list.SelectedRows);
			var added = new Row (new UIView (new CGRect (0, 0, 100, 40)));
			section.Rows.Add (added);
			list.EnsureVisible (added);
			list.Sections.Add (new Section ("Empty", null, null));
			list.Reload ();
			Assert.Equal (3, table.VisibleCells.Length);
		}

		// Cards are stacked top to bottom with the item space between them; one removed in a batch update is hidden.
		[Fact]
		public void CardsViewStacksTheCards()
		{
			var cards = new MyCardsView (new CGRect (0, 0, 300, 500)) { ItemSpace = 10 };
			var a = new CardItemWrapper (new UIView (new CGRect (0, 0, 50, 100)));
			var b = new CardItemWrapper (new UIView (new CGRect (0, 0, 50, 60)));
			cards.InsertCard (0, a);
			cards.InsertCard (1, b);

			Assert.Equal (new CGRect (0, 0, 300, 100), a.CardView.Frame);
			Assert.Equal (new CGRect (0, 110, 300, 60), b.CardView.Frame);
			cards.BeginBatchUpdate ();
			cards.RemoveCard (a);
			cards.EndBatchUpdate ();
			Assert.True (a.CardView.Hidden);
		}

		// A sidebar, with badges or without, made with its items lists them and a tap on one shows its controller.
		[Fact]
		public void ASidebarMadeWithItsItemsShowsThemAndAnswersATap()
		{
			var first = new CKBadgeSidebarItem (new UIViewController (), new CKSideBarItem ()) { Title = "Home" };
			var second = new CKBadgeSidebarItem (new UIViewController (), new CKSideBarItem ()) { Title = "Jobs" };
			UIViewController asked = null;
			var sidebar = new CKBagdeSideBarController (new[] { first, second }) { ShowDetail = c => { asked = c; return false; } };
			var table = Find<UITableView> (sidebar.View);

			Assert.Equal (2, (int)table.NumberOfRowsInSection (0));
			table.SendRowSelected (NSIndexPath.FromRowSection (1, 0));
			Assert.Same (second.Controller, asked);
			var plain = new CKSideBarController (new ICKSidebarItem[] { first, second });
			table = Find<UITableView> (plain.View);
			Assert.Equal (2, (int)table.NumberOfRowsInSection (0));
			table.SendRowSelected (NSIndexPath.FromRowSection (1, 0));
			Assert.Same (second.Controller, plain.PresentedViewController);
		}

		// An alert of more actions than an action sheet holds runs none of them until one's button is tapped.
		[Fact]
		public void AnAlertOfManyActionsRunsOnlyTheTappedOne()
		{
			var ran = new List<int> ();
			var avm = new AlertViewModel { Buttons = Enumerable.Range (0, 10).Select (i => new AlertButton { Title = "Choice " + i, Sequence = i, ButtonClick = () => ran.Add (i) }).ToList () };

			UIAlertHelper.ShowAlertView (avm);
			Assert.Empty (ran);
			var loop = App.MainLoopRun.Start ();
			DeviceConsole.Run (new StringReader ("tap \"Choice 3\"\n"), new StringWriter ());
			Assert.True (loop.Join (5000));
			Assert.Equal (new[] { 3 }, ran);
		}

		// A truck row whose view is unloaded lets its button's handler and its outlets go.
		[Fact]
		public void ATruckRowsViewUnloads()
		{
			var row = new TruckItemViewController ();
			Assert.NotNull (row.View);

			Assert.Null (Record.Exception (() => row.ViewDidUnload ()));
		}

		// A voice note plays when its file exists; a missing file reports Stopped.
		[Fact]
		public void AudioPlaybackReportsPlayingOrStopped()
		{
			var statuses = new List<PlaybackStatus> ();
			var player = new AudioPlaybackManager ();
			player.PlaybackStatusChanged += (s, e) => statuses.Add (e.Status);
			var file = Path.GetTempFileName ();

			player.Play (NSUrl.FromFilename (file));
			player.Play (NSUrl.FromFilename (file + ".missing"));

			Assert.Equal ("Playing,Stopped", string.Join (",", statuses));
			File.Delete (file);
		}
	}
}
