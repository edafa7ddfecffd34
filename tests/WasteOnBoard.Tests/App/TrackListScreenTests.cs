/*
 * Tests of the saved-track screens, each starting from a new temporary data path. The first saves
 * two tracks, shows the card list on a navigation controller and runs the main loop until both
 * cards exist, checking their order and text. The second makes the table list, selects one track
 * and updates the list, checking that the selection holds.
 */
using System;
using System.IO;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using UIKit;
using WasteOnBoard.GpsTrack;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class TrackListScreenTests
	{
		[Fact]
		public void SavedTracksAreShownAsCardsNewestFirst()
		{
			// A new directory for each run, so the track list loaded next holds only what this
			// test adds.
			Device.DataPath = Path.Combine(Path.GetTempPath(), "wob-tracks-" + Guid.NewGuid().ToString("N"));
			var manager = Device.GpsTrackManager;
			manager.LoadTrackList();
			manager.TrackInfoList.Add(new TrackInfo { Id = "a", RouteName = "Route 1", StartTime = new DateTime(2026, 3, 2, 7, 0, 0), EndTime = new DateTime(2026, 3, 2, 9, 30, 0) });
			manager.TrackInfoList.Add(new TrackInfo { Id = "b", RouteName = "Route 2", StartTime = new DateTime(2026, 3, 3, 7, 0, 0), EndTime = new DateTime(2026, 3, 3, 8, 0, 0) });
			manager.SaveTrackList();

			var controller = new TrackListViewController2();
			var cards = controller.View.Subviews.OfType<MyCardsView>().Single();
			Shown.Navigation().PushViewController(controller, false);
			// The cards are filled while the main loop runs, so the test turns it until both are
			// there.
			MainLoopRun.Until(() => cards.Items.Count == 2);

			var items = cards.Items.Cast<TrackItem>().ToList();
			Assert.Equal(new[] { "Route 2", "Route 1" }, items.Select(i => i.Track.Info.RouteName));
			// Route 2 starts on 3 March, a day after Route 1, so it comes first.
			Assert.Equal("03 Mar 2026", items[0].Date);
			// Route 1 runs from 7:00 to 9:30, which gives 2:30.
			Assert.Equal("2:30", items[1].Duration);
			Assert.IsType<TrackItemView>(items[0].CardView);
		}

		[Fact]
		public void TheSelectedTrackStaysTheHighlightedRowWhenTheListIsUpdated()
		{
			var provider = Device.LocationProvider;
			// The provider is swapped only while the list's view is made, and the old one is put
			// back after.
			Device.LocationProvider = new MonoTouchLocationProvider();
			Device.DataPath = Path.Combine(Path.GetTempPath(), "wob-tracks-" + Guid.NewGuid().ToString("N"));
			var manager = Device.GpsTrackManager;
			manager.LoadTrackList();
			manager.TrackInfoList.Add(new TrackInfo { Id = "a", RouteName = "Route 1", StartTime = new DateTime(2020, 1, 2, 7, 0, 0), EndTime = new DateTime(2020, 1, 2, 9, 0, 0) });
			manager.TrackInfoList.Add(new TrackInfo { Id = "b", RouteName = "Route 2", StartTime = new DateTime(2020, 1, 5, 7, 0, 0), EndTime = new DateTime(2020, 1, 5, 9, 0, 0) });

			var list = new TrackListViewController(new Session(Model.FakeSessionDal.Create()));
			var table = list.View.Subviews.OfType<UITableView>().Single();
			Device.LocationProvider = provider;
			// The track is selected before UpdateList, so the update has to keep that row
			// highlighted.
			list.SetTrackAsSelected("a");
			list.UpdateList();

			Assert.Equal(Foundation.NSIndexPath.FromRowSection(1, 3), table.IndexPathForSelectedRow);
			// the list, still listening to the recorder and the provider, lets go of its session: a later test's
			// fix or recording refills nothing
			list.Session = null;
		}
	}
}
