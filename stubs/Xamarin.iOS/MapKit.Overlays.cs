// Stand-in for Xamarin.iOS: MapKit overlays, polylines and overlay renderers and views. Overlays keep their points; nothing is drawn.
using System;
using CoreGraphics;
using CoreLocation;
using Foundation;
using UIKit;

namespace MapKit
{
	public interface IMKOverlay : IMKAnnotation
	{
		MKMapRect BoundingMapRect { get; }
	}

	public partial class MKOverlay : IMKOverlay
	{
		public virtual CLLocationCoordinate2D Coordinate => MKMapPoint.ToCoordinate(new MKMapPoint(BoundingMapRect.Origin.X + BoundingMapRect.Size.Width / 2, BoundingMapRect.Origin.Y + BoundingMapRect.Size.Height / 2));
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
