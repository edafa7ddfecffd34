// Stand-in for Xamarin.iOS: the MapKit members the UI library's GPS trail overlays (005) call. Map points are
// the spherical Mercator projection of the whole world onto a square of 2^28 points; nothing is drawn.
using System;
using CoreGraphics;
using CoreLocation;
using Foundation;
using UIKit;

namespace MapKit
{
	public partial struct MKMapPoint
	{
		/// <summary>Width and height of the whole world in map points.</summary>
		public const double WorldSize = 268435456;

		public MKMapPoint(double x, double y) { X = x; Y = y; }

		public double X { get; set; }
		public double Y { get; set; }

		public static MKMapPoint FromCoordinate(CLLocationCoordinate2D coordinate)
		{
			var lat = coordinate.Latitude * Math.PI / 180;
			var x = (coordinate.Longitude + 180) / 360 * WorldSize;
			var y = (1 - Math.Log(Math.Tan(lat) + 1 / Math.Cos(lat)) / Math.PI) / 2 * WorldSize;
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
		public MKMapRect(double x, double y, double width, double height)
		{
			Origin = new MKMapPoint(x, y);
			Size = new MKMapSize(width, height);
		}

		public MKMapPoint Origin { get; set; }
		public MKMapSize Size { get; set; }

		public static MKMapRect World => new MKMapRect(0, 0, MKMapPoint.WorldSize, MKMapPoint.WorldSize);
	}

	/// <summary>A map annotation: keeps the coordinate it is given.</summary>
	public abstract partial class MKAnnotation : NSObject
	{
		CLLocationCoordinate2D coordinate;

		public virtual CLLocationCoordinate2D Coordinate => coordinate;
		public virtual void SetCoordinate(CLLocationCoordinate2D value) => coordinate = value;
		public virtual string Title => null;
		public virtual string Subtitle => null;
	}

	/// <summary>An overlay gives the map rect it covers (none unless a subclass tells it).</summary>
	public partial class MKOverlay : NSObject
	{
		public virtual MKMapRect BoundingMapRect { get; set; }
	}

	/// <summary>Draws an overlay: points are map points measured from the overlay's bounding rect origin.</summary>
	public partial class MKOverlayRenderer : NSObject
	{
		public MKOverlayRenderer() { }
		public MKOverlayRenderer(MKOverlay overlay) { Overlay = overlay; }

		public MKOverlay Overlay { get; }

		public virtual void DrawMapRect(MKMapRect mapRect, nfloat zoomScale, CGContext context) { }

		public CGPoint PointForMapPoint(MKMapPoint mapPoint)
		{
			var origin = Overlay?.BoundingMapRect.Origin ?? default(MKMapPoint);
			return new CGPoint(mapPoint.X - origin.X, mapPoint.Y - origin.Y);
		}
	}

	/// <summary>The older overlay view: points as the renderer's.</summary>
	public partial class MKOverlayView : UIView
	{
		public MKOverlayView() { }
		public MKOverlayView(MKOverlay overlay) { Overlay = overlay; }

		public MKOverlay Overlay { get; }

		public virtual void DrawMapRect(MKMapRect mapRect, nfloat zoomScale, CGContext context) { }

		public CGPoint PointForMapPoint(MKMapPoint mapPoint)
		{
			var origin = Overlay?.BoundingMapRect.Origin ?? default(MKMapPoint);
			return new CGPoint(mapPoint.X - origin.X, mapPoint.Y - origin.Y);
		}

		/// <summary>A road's width in map points: a constant screen width divided by the zoom scale.</summary>
		public static nfloat MKRoadWidthAtZoomScale(nfloat zoomScale) => (nfloat)(UIScreen.MainScreen.Scale * 3 / zoomScale);
	}
}
