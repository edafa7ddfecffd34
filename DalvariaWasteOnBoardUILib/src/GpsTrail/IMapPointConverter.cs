using System;
using CoreGraphics;
using CoreLocation;
using MapKit;
using Dalvaria.WasteOnBoard.Model.GpsTrack;

namespace Dalvaria.WasteOnBoard.UILib.GpsTrail
{
	/// <summary>
	/// Turns map points into the drawing points of an overlay; the overlay renderers and views do
	/// it through MapKit.
	/// </summary>
	public interface IMapPointConverter
	{
		CGPoint PointForMapPoint (MKMapPoint mapPoint);
	}

	public static class MapPointConverterExtensions
	{
		/// <summary>
		/// Turns a longitude (x) and latitude (y) into the overlay's drawing point, in place.
		/// </summary>
		public static void GeoToPixel (this IMapPointConverter converter, ref float x, ref float y)
		{
			var point = converter.PointForMapPoint (MKMapPoint.FromCoordinate (new CLLocationCoordinate2D (y, x)));
			x = (float)point.X;
			y = (float)point.Y;
		}

		/// <summary>
		/// A replayed trail covers the box around its points; a trail still being recorded may
		/// grow anywhere, so it covers the world.
		/// </summary>
		public static MKMapRect GetBoundingMapRect (this Track track, bool replayMode)
		{
			if (!replayMode || track.Points.Count == 0)
				return MKMapRect.World;

			double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
			foreach (var point in track.Points) {
				var mapPoint = MKMapPoint.FromCoordinate (new CLLocationCoordinate2D (point.Location.Latitude, point.Location.Longitude));
				minX = Math.Min (minX, mapPoint.X);
				minY = Math.Min (minY, mapPoint.Y);
				maxX = Math.Max (maxX, mapPoint.X);
				maxY = Math.Max (maxY, mapPoint.Y);
			}
			return new MKMapRect (minX, minY, maxX - minX, maxY - minY);
		}
	}
}
