// Stand-in for Xamarin.iOS: MapKit as the app's map screens (002) call it: annotations, annotation views and
// overlays keep what is set; map points use MapKit's own projection (Web Mercator over a square world of
// 2^28 points). Nothing is drawn.
using System;
using CoreLocation;
using Foundation;
using UIKit;

namespace MapKit
{
	/// <summary>The view that marks an annotation: keeps its callout views.</summary>
	public partial class MKAnnotationView : UIView
	{
		public virtual UIView LeftCalloutAccessoryView { get; set; }
	}

	/// <summary>A shape made of points: keeps them.</summary>
	public partial class MKMultiPoint : MKOverlay
	{
		protected CLLocationCoordinate2D[] coordinates = new CLLocationCoordinate2D[0];

		public nint PointCount => coordinates.Length;

		/// <summary>The map rect around the points.</summary>
		public override MKMapRect BoundingMapRect
		{
			get {
				if (coordinates.Length == 0) return new MKMapRect();
				double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
				foreach (var c in coordinates) {
					var p = MKMapPoint.FromCoordinate(c);
					minX = Math.Min(minX, p.X); minY = Math.Min(minY, p.Y); maxX = Math.Max(maxX, p.X); maxY = Math.Max(maxY, p.Y);
				}
				return new MKMapRect(minX, minY, maxX - minX, maxY - minY);
			}
		}

		/// <summary>The middle point of the shape.</summary>
		public CLLocationCoordinate2D Coordinate => coordinates.Length == 0 ? new CLLocationCoordinate2D() : coordinates[coordinates.Length / 2];

		public CLLocationCoordinate2D[] GetCoordinates(nint first, nint count)
		{
			var result = new CLLocationCoordinate2D[(int)count];
			Array.Copy(coordinates, (int)first, result, 0, (int)count);
			return result;
		}
	}

	/// <summary>A line through the given coordinates.</summary>
	public partial class MKPolyline : MKMultiPoint
	{
		public static MKPolyline FromCoordinates(CLLocationCoordinate2D[] coords)
		{
			return new MKPolyline { coordinates = (CLLocationCoordinate2D[])coords.Clone() };
		}
	}
}
