using System;
using System.IO;
using System.Linq;
using System.Threading;
using CoreLocation;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.UILib.GpsTrail;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using MapKit;
using UIKit;
using WasteOnBoard.GpsTrack;
using WasteOnBoard.Tests.DataAccess;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class GpsTrackTests
	{
		/// <summary>Ten fixes along one street, about 120 m apart, heading west.</summary>
		internal static readonly double[][] Street = Enumerable.Range(0, 10).Select(i => new[] { 52.38051 + i * 0.00042, 4.89521 - i * 0.00172 }).ToArray();

		[Fact]
		public void FixesOfARunAreSentRecordedListedWithTheirLengthAndReplayed()
		{
			// as the app starts: the GPS, then the place of the tracks, where the recorder is made
			Device.LocationProvider = new MonoTouchLocationProvider();
			Device.DataPath = Path.Combine(Path.GetTempPath(), "wob-gps-" + Guid.NewGuid().ToString("N"));
			Device.GpsTrackingEnabled = true;
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed)) {
				var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
				session.StartRun(null, DateTime.Now);
				// a fix that is not a number, amid them, is passed over
				foreach (var fix in Street.Take(5).Append(new[] { double.NaN, 4.9 }).Concat(Street.Skip(5))) {
					CLLocationManager.FeedDevice(fix[0], fix[1], 8, 270);
					Thread.Sleep(5);
				}
				((Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal)session.SessionDal).Flush();
				Assert.Equal(10, printed.ToString().Split('\n').Count(l => l.Contains("-> 51 GpsLocationMessage")));
				// millionths of a degree, of the fix as the provider keeps it (a float)
				Assert.Contains("XCOORD=4895210 YCOORD=523805", printed.ToString());
				RecordedTrackIsListedWithItsLengthAndReplayed(session);
			}
		}

		static void RecordedTrackIsListedWithItsLengthAndReplayed(Session session)
		{
			var track = Device.GpsRecorder.Track;
			Assert.Equal(10, track.Points.Count);
			var metres = Enumerable.Range(1, 9).Sum(i => GpsUtil.DistanceBetweenPoints(new LocationData(Street[i - 1][0], Street[i - 1][1]), new LocationData(Street[i][0], Street[i][1])));
			Assert.Equal(metres / 1000, session.Mileage, 2);

			session.EndRun();
			Assert.False(Device.GpsRecorder.IsRecording);
			var saved = new Track(new TrackInfo { DataPath = track.Info.DataPath });
			saved.LoadData();
			Assert.Equal(10, saved.RawPointCount);

			var list = new TrackListViewController2();
			var cards = list.View.Subviews.OfType<MyCardsView>().Single();
			list.ViewWillAppear(false);
			UIApplication.MainLoop.RunPending();
			var item = cards.Items.Cast<TrackItem>().Single();
			Assert.Equal((metres / 1000).ToString("0.0") + " km", item.Distance);

			// the card's replay button plays the track back: the marker goes to its last point
			var card = item.CardView;
			card.Subviews.OfType<UIButton>().Last().SendActionForControlEvents(UIControlEvent.TouchUpInside);
			var marker = card.Subviews.OfType<MKMapView>().Single().Annotations.OfType<GpsPointAnnotation>().Single();
			var end = DateTime.Now.AddSeconds(10);
			while (Math.Abs(marker.Coordinate.Longitude - Street[9][1]) > 1e-5 && DateTime.Now < end) {
				UIApplication.MainLoop.RunPending();
				Thread.Sleep(10);
			}
			Assert.Equal(Street[9][0], marker.Coordinate.Latitude, 4);
			Assert.Equal(Street[9][1], marker.Coordinate.Longitude, 4);
		}
	}
}
