/*
 * Tests of the GPS and bin-tracking model: polyline encoding, turn finding, mileage, point
 * merging, history removal, stop detection and bin moves. Most tests build real model objects and
 * feed GPS fixes through CoreLocation.CLLocationManager.FeedDevice. Tests that set static Device
 * members, or that feed fixes, share process-wide state, which is why the assembly runs its tests
 * one at a time.
 */
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model.Location;
using Xunit;

namespace WasteOnBoard.Tests.Model
{
	public class GpsAndBinTests
	{
		[Fact]
		public void TrackEncoderDecodesAnEncodedPolyline()
		{
			var points = new TrackEncoder().DecodePoints("_p~iF~ps|U_ulLnnqC_mqNvxq`@");

			Assert.Equal(3, points.Count);
			Assert.Equal(38.5, points[0].Location.Latitude, 5);
			Assert.Equal(-120.2, points[0].Location.Longitude, 5);
			Assert.Equal(43.252, points[2].Location.Latitude, 5);
			Assert.Equal(-126.453, points[2].Location.Longitude, 5);
		}

		[Fact]
		public void TrackEncoderReadsBackWhatItWrites()
		{
			var encoder = new TrackEncoder();
			var points = new List<GpsPoint> { Point(52.38051, 4.89521), Point(52.38093, 4.89363), Point(-33.86785, 151.20732) };

			// A round trip through the encoder keeps five decimal places, so the asserts compare
			// at that precision.
			var decoded = encoder.DecodePoints(encoder.EncodePoints(points));

			Assert.Equal(3, decoded.Count);
			for (int i = 0; i < 3; i++) {
				Assert.Equal(points[i].Location.Latitude, decoded[i].Location.Latitude, 5);
				Assert.Equal(points[i].Location.Longitude, decoded[i].Location.Longitude, 5);
			}
		}

		[Fact]
		public void AnalysingATrackFindsItsRightTurn()
		{
			// standing at the start, north along one street, then east along another, each point heading for the next
			var points = new[] { Point(52.000, 5.000), Point(52.000, 5.000), Point(52.001, 5.000), Point(52.002, 5.000), Point(52.002, 5.0015), Point(52.002, 5.003) };
			// The last point has no later point to head for, so it keeps its default direction.
			for (int i = 0; i + 1 < points.Length; i++)
				points[i].Direction = points[i].Location.DirectionTo(points[i + 1].Location);
			var track = new Track();
			track.AppendData(new List<GpsPoint>(points));

			track.Analyse();

			var turn = Assert.Single(track.Turns);
			Assert.Equal(TurnDirection.Right, turn.Direction);
			// The turn is reported at the corner point, where the northward leg ends and the
			// eastward one begins.
			Assert.Equal(52.002, turn.Latitude, 6);
			Assert.Equal(5.000, turn.Longitude, 6);
		}

		[Fact]
		public void MileageIsCalibratedFromTheTrackAtTheStartOfTheRunAndCountsTheWayOfTheFixes()
		{
			// Device is static, so the provider, the data path and the tracking flag set here stay
			// in effect for the session created below.
			var provider = new WasteOnBoard.MonoTouchLocationProvider { Enabled = true };
			Device.LocationProvider = provider;
			// A fresh folder under the temp path for each run keeps saved tracks from other runs
			// out of this test.
			Device.DataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "wob-mileage-" + System.Guid.NewGuid().ToString("N"));
			Device.GpsTrackingEnabled = true;
			var session = new Session(FakeSessionDal.Create());
			// fixes 1 km apart (0.009 degrees of latitude): the provider counts the way before the run too
			CoreLocation.CLLocationManager.FeedDevice(51.991, 5.0, 10, 0);
			CoreLocation.CLLocationManager.FeedDevice(52.0, 5.0, 10, 0);
			// The two fixes are 0.009 degrees of latitude apart, about 1 km, and the provider
			// counts that distance even though no run has started.
			Assert.Equal(1.0, provider.Mileage, 1);

			// the run's new track has no way yet: the mileage starts from it
			session.StartRun(null, System.DateTime.Now);
			Assert.Equal(0, provider.Mileage);
			foreach (var latitude in new[] { 52.009, 52.018, 52.027 })
				CoreLocation.CLLocationManager.FeedDevice(latitude, 5.0, 10, 0);
			// Three more steps of 0.009 degrees each add up to about 3 km, all of it counted after
			// StartRun reset the mileage to 0.
			Assert.Equal(3.0, session.Mileage, 1);
			session.EndRun();
		}

		[Fact]
		public void AFixCloseToTheLastPointOfAJobMovesThatPoint()
		{
			var provider = new WasteOnBoard.MonoTouchLocationProvider { Enabled = true };
			var recorder = new TrackRecorder(provider, new TrackManager(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "wob-track-" + System.Guid.NewGuid().ToString("N"))));
			recorder.Start(new Session(FakeSessionDal.Create()), System.DateTime.Now);
			// The JobStart activity marks the point that the next close fix may move.
			recorder.RecordActivity(TrackActivity.JobStart);
			// the second fix 4 m from the first, the third 1 km on
			foreach (var latitude in new[] { 52.0, 52.00004, 52.009 })
				CoreLocation.CLLocationManager.FeedDevice(latitude, 5.0, 10, 0);
			// The first point at 52.0 is not kept, because the fix 0.00004 degrees away (about 4
			// m) moved it to 52.00004. Values are rounded to five places before they are compared.
			Assert.Equal(new[] { 52.00004, 52.009 }, recorder.Track.Points.ConvertAll(p => System.Math.Round(p.Location.Latitude, 5)));
			recorder.Stop();
		}

		[Fact]
		public void RemovingTheHistoryPassesOverATrackWhoseFolderIsGone()
		{
			var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "wob-history-" + System.Guid.NewGuid().ToString("N"));
			var manager = new TrackManager(path);
			manager.LoadTrackList();
			var kept = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(path, "kept"));
			System.IO.File.WriteAllText(System.IO.Path.Combine(kept.FullName, "track.xml"), "<Track/>");
			// The "gone" entry points to a folder that is never created, so RemoveHistoryData must
			// pass over it and still clear the "kept" entry.
			manager.TrackInfoList.Add(new TrackInfo { Id = "gone", DataPath = System.IO.Path.Combine(path, "gone") });
			manager.TrackInfoList.Add(new TrackInfo { Id = "kept", DataPath = kept.FullName });
			manager.SaveTrackList();

			manager.RemoveHistoryData();

			Assert.False(System.IO.Directory.Exists(kept.FullName));
			// A new manager reads the saved list back from disk, which shows that the emptied list
			// was written out.
			var reloaded = new TrackManager(path);
			reloaded.LoadTrackList();
			Assert.Empty(reloaded.TrackInfoList);
			System.IO.Directory.Delete(path, true);
		}

		[Fact]
		public void ATruckThatHaltsAfterDrivingIsStopped()
		{
			var provider = new WasteOnBoard.MonoTouchLocationProvider { Enabled = true };
			// 1 km north (0.009 degrees of latitude), then a fix at the same place
			foreach (var latitude in new[] { 52.0, 52.009 })
				CoreLocation.CLLocationManager.FeedDevice(latitude, 5.0, 10, 0);
			Assert.False(provider.IsStopped);
			// This fix repeats the last position, with the third argument 0 instead of 10.
			CoreLocation.CLLocationManager.FeedDevice(52.009, 5.0, 0, 0);
			Assert.True(provider.IsStopped);
		}

		static GpsPoint Point(double latitude, double longitude)
		{
			return new GpsPoint { Location = new LocationData(latitude, longitude) };
		}

		[Fact]
		public void MovingABinIsRecordedAndCanBeUndone()
		{
			// The manager is built with null.
			var manager = new BinManager(null);
			// The bin starts with a single movement putting it on the truck, so it begins on
			// board.
			var bin = new BinItem(new BinMovement(BinMovementAction.PutOnTheTruck)) { SerialNum = "B1" };
			var added = new List<BinMovementEventArgs>();
			manager.BinMovementRecordAdded += (sender, e) => added.Add(e);

			manager.MoveBin(bin, BinMovement.LeaveBin(BinMovementLocation.CustomerSite, "C7", "J1", System.DateTime.Now));

			Assert.False(bin.IsOnBoard);
			Assert.Equal("C7", bin.LastMovement.LocationId);
			// The event carries the same movement object that became the bin's last movement, not
			// a copy.
			Assert.Same(bin.LastMovement, Assert.Single(added).Movement);

			manager.UndoLastMove(bin);

			Assert.True(bin.IsOnBoard);
			// Undoing the leave restores the state from before it: only the initial
			// put-on-the-truck movement is left.
			Assert.Equal(1, bin.Movements.Count);
		}
	}
}
