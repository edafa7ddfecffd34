// Stand-in for Xamarin.iOS: MapKit as the app's map screens (002) call it: annotations, annotation views and
// overlays keep what is set; map points use MapKit's own projection (Web Mercator over a square world of
// 2^28 points). Nothing is drawn.
using System;
using CoreLocation;
using Foundation;
using UIKit;

namespace MapKit
{
	/// <summary>A point on the flat world map.</summary>
	public partial struct MKMapPoint
	{
		/// <summary>Width and height of the whole world in map points.</summary>
		public const double WorldSize = 268435456.0;

		public MKMapPoint(double x, double y) { X = x; Y = y; }

		public double X { get; set; }
		public double Y { get; set; }

		public static MKMapPoint FromCoordinate(CLLocationCoordinate2D coordinate)
		{
			var sin = Math.Sin(coordinate.Latitude * Math.PI / 180.0);
			var x = (coordinate.Longitude + 180.0) / 360.0 * WorldSize;
			var y = (0.5 - Math.Log((1 + sin) / (1 - sin)) / (4 * Math.PI)) * WorldSize;
			return new MKMapPoint(x, y);
		}
	}

	public partial struct MKMapSize
	{
		public MKMapSize(double width, double height) { Width = width; Height = height; }
		public double Width { get; set; }
		public double Height { get; set; }
	}

	public partial struct MKMapRect
	{
		public MKMapPoint Origin { get; set; }
		public MKMapSize Size { get; set; }
	}

	/// <summary>A point of interest on a map: keeps its coordinate.</summary>
	public partial class MKAnnotation : NSObject
	{
		CLLocationCoordinate2D coordinate;

		public virtual CLLocationCoordinate2D Coordinate => coordinate;
		public virtual void SetCoordinate(CLLocationCoordinate2D value) => coordinate = value;
		public virtual string Title => null;
		public virtual string Subtitle => null;
	}

	/// <summary>The view that marks an annotation: keeps its callout views.</summary>
	public partial class MKAnnotationView : UIView
	{
		public virtual UIView LeftCalloutAccessoryView { get; set; }
	}

	/// <summary>A shape laid over the map: keeps its bounding rect.</summary>
	public partial class MKOverlay : MKAnnotation
	{
		public virtual MKMapRect BoundingMapRect { get; set; }
	}

	/// <summary>A shape made of points: keeps them.</summary>
	public partial class MKMultiPoint : MKOverlay
	{
		protected CLLocationCoordinate2D[] coordinates = new CLLocationCoordinate2D[0];

		public nint PointCount => coordinates.Length;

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
			var line = new MKPolyline { coordinates = (CLLocationCoordinate2D[])coords.Clone() };
			if (coords.Length > 0)
				line.SetCoordinate(coords[coords.Length / 2]);
			return line;
		}
	}
}
