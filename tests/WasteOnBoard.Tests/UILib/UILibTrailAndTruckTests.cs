using System.Collections.Generic;
using CoreLocation;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.UILib.GpsTrail;
using Dalvaria.WasteOnBoard.UILib.TruckList;
using Foundation;
using MapKit;
using UIKit;
using Xunit;

namespace WasteOnBoard.Tests.UILib
{
	public class UILibTrailAndTruckTests
	{
		// J27: a replayed trail's overlay covers its points and shows its turn points and long stops as events;
		// a trail still being recorded covers the world.
		[Fact]
		public void GpsTrailOverlayCoversTheTrailAndShowsTurnsAndStops()
		{
			var track = new Track ();
			track.Points = new List<GpsPoint> {
				new GpsPoint { Location = new LocationData (52.0, 4.0) },
				new GpsPoint { Location = new LocationData (52.1, 4.1), IsStreetIntersection = true },
				new GpsPoint { Location = new LocationData (52.2, 4.2), StopTimeInMinute = 5 },
			};
			var rect = new GpsTrailOverlay (track, new TrackReplayer (track)).BoundingMapRect;
			var south = MKMapPoint.FromCoordinate (new CLLocationCoordinate2D (52.0, 4.0));
			var north = MKMapPoint.FromCoordinate (new CLLocationCoordinate2D (52.2, 4.2));

			Assert.Equal (south.X, rect.Origin.X, 3);
			Assert.Equal (north.Y, rect.Origin.Y, 3);
			Assert.Equal (north.X - south.X, rect.Size.Width, 3);
			Assert.Equal (south.Y - north.Y, rect.Size.Height, 3);
			Assert.Equal (new[] { track.Points[1], track.Points[2] }, new GpsTrailOverlay (track, new TrackReplayer (track)).Events);
			Assert.Equal (MKMapRect.World.Size.Width, new GpsTrailOverlay (track).BoundingMapRect.Size.Width);
		}

		// J28: the truck list reports the tapped truck to highlight and the truck whose detail button was
		// tapped; a row beyond the list is ignored.
		[Fact]
		public void TruckListReportsTheTappedTruck()
		{
			var group = new TruckGroup ("North");
			var first = new Truck { TruckNo = "T1" };
			var second = new Truck { TruckNo = "T2" };
			group.Trucks.Add (first);
			group.Trucks.Add (second);
			var source = new TruckListDataSource (new List<TruckGroup> { group });
			Truck highlighted = null, detail = null;
			source.HighlightRow += (s, e) => highlighted = e.Data;
			source.ShowRowDetail += (s, e) => detail = e.Data;
			var table = new UITableView ();

			source.RowSelected (table, NSIndexPath.FromRowSection (1, 0));
			source.AccessoryButtonTapped (table, NSIndexPath.FromRowSection (0, 0));
			Assert.Same (second, highlighted);
			Assert.Same (first, detail);

			highlighted = null;
			source.RowSelected (table, NSIndexPath.FromRowSection (2, 0));
			Assert.Null (highlighted);
		}
	}
}
