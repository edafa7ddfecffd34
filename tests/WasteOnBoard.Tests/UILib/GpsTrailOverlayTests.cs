/*
 * Tests GpsTrailOverlay over a three-point track. The second point is a street intersection and
 * the third has a 5-minute stop. With a TrackReplayer, the overlay's rectangle spans exactly the
 * track's points and its events are the flagged points. Without one, the rectangle spans the whole
 * map.
 */
using System.Collections.Generic;
using CoreLocation;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.UILib.GpsTrail;
using MapKit;
using Xunit;

namespace WasteOnBoard.Tests.UILib
{
	public class GpsTrailOverlayTests
	{
		// A replayed trail's overlay covers its points and shows its turn points and long stops as events;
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
			// The first point is the south-west corner and the last is the north-east corner of
			// the track.
			var south = MKMapPoint.FromCoordinate (new CLLocationCoordinate2D (52.0, 4.0));
			var north = MKMapPoint.FromCoordinate (new CLLocationCoordinate2D (52.2, 4.2));

			Assert.Equal (south.X, rect.Origin.X, 3);
			// Map Y grows southward, so the rectangle's top edge is at the northern point's Y.
			Assert.Equal (north.Y, rect.Origin.Y, 3);
			Assert.Equal (north.X - south.X, rect.Size.Width, 3);
			Assert.Equal (south.Y - north.Y, rect.Size.Height, 3);
			// The unflagged first point is not an event.
			Assert.Equal (new[] { track.Points[1], track.Points[2] }, new GpsTrailOverlay (track, new TrackReplayer (track)).Events);
			// An overlay built without a replayer covers the full width of the map.
			Assert.Equal (MKMapRect.World.Size.Width, new GpsTrailOverlay (track).BoundingMapRect.Size.Width);
		}
	}
}
