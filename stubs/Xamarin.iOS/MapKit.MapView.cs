// Stand-in for Xamarin.iOS: MapKit's map view, its delegate and the user location. The map keeps its annotations, overlays,
// selection and visible rect (region and centre are views of that rect), asks its delegate for annotation views and
// overlay renderers, and tells its delegate and events what happens (a selection, a user location fed with
// UpdateUserLocation). Nothing is drawn.
using System;
using System.Collections.Generic;
using CoreGraphics;
using CoreLocation;
using Foundation;
using UIKit;

namespace MapKit
{
	public partial class MKMapView : UIView
	{
		readonly List<IMKAnnotation> annotations = new List<IMKAnnotation>();
		readonly List<IMKOverlay> overlays = new List<IMKOverlay>();
		readonly List<IMKAnnotation> selected = new List<IMKAnnotation>();
		readonly Dictionary<IMKAnnotation, MKAnnotationView> views = new Dictionary<IMKAnnotation, MKAnnotationView>();

		public MKMapView() { }
		public MKMapView(CGRect frame) : base(frame) { }

		public MKMapViewDelegate Delegate { get; set; }
		public MKMapViewAnnotation GetViewForAnnotation { get; set; }

		public event EventHandler<MKAnnotationViewEventArgs> DidSelectAnnotationView;
		public event EventHandler<MKAnnotationViewEventArgs> DidDeselectAnnotationView;
		public event EventHandler<NSErrorEventArgs> DidFailToLocateUser;
		public event EventHandler DidStopLocatingUser;

		public bool ZoomEnabled { get; set; } = true;
		public bool ScrollEnabled { get; set; } = true;
		public bool PitchEnabled { get; set; } = true;
		public bool RotateEnabled { get; set; } = true;
		public bool MultipleTouchEnabled { get; set; }
		public MKMapType MapType { get; set; }
		public MKUserLocation UserLocation { get; } = new MKUserLocation();

		bool showsUserLocation;
		public bool ShowsUserLocation
		{
			get => showsUserLocation;
			set {
				var stopped = showsUserLocation && !value;
				showsUserLocation = value;
				if (stopped) DidStopLocatingUser?.Invoke(this, EventArgs.Empty);
			}
		}

		public IMKAnnotation[] Annotations => annotations.ToArray();
		public IMKOverlay[] Overlays => overlays.ToArray();

		public void AddAnnotation(IMKAnnotation annotation) { if (annotation != null && !annotations.Contains(annotation)) annotations.Add(annotation); }
		public void AddAnnotations(params IMKAnnotation[] items) { foreach (var a in items) AddAnnotation(a); }
		public void RemoveAnnotation(IMKAnnotation annotation) { annotations.Remove(annotation); selected.Remove(annotation); views.Remove(annotation); }
		public void RemoveAnnotations(params IMKAnnotation[] items) { foreach (var a in items) RemoveAnnotation(a); }

		/// <summary>
		/// Adding an overlay never calls the delegate's OverlayRenderer here; MapKit asks for a
		/// renderer when the overlay comes into view.
		/// </summary>
		public void AddOverlay(IMKOverlay overlay) { if (overlay != null) overlays.Add(overlay); }
		public void RemoveOverlay(IMKOverlay overlay) => overlays.Remove(overlay);
		public void RemoveOverlays(params IMKOverlay[] items) { foreach (var o in items) overlays.Remove(o); }

		/// <summary>The view of an annotation on the map: made once, by GetViewForAnnotation or the delegate.</summary>
		public MKAnnotationView ViewForAnnotation(IMKAnnotation annotation)
		{
			// The view is made on first request, even for an annotation off screen. MapKit's
			// viewForAnnotation: returns null for annotations whose views it has not put on
			// screen.
			if (annotation == null || !annotations.Contains(annotation)) return null;
			if (!views.TryGetValue(annotation, out var view)) {
				view = GetViewForAnnotation != null ? GetViewForAnnotation(this, annotation) : Delegate?.GetViewForAnnotation(this, annotation);
				// When neither source gives a view, a plain MKAnnotationView with no image is
				// used. MapKit shows its standard marker instead.
				view = view ?? new MKAnnotationView(annotation, null);
				if (view.Annotation == null) view.Annotation = annotation;
				views[annotation] = view;
			}
			return view;
		}

		public void SelectAnnotation(IMKAnnotation annotation, bool animated)
		{
			var view = ViewForAnnotation(annotation);
			if (view == null || selected.Contains(annotation)) return;
			foreach (var other in selected.ToArray()) DeselectAnnotation(other, animated);
			selected.Add(annotation);
			view.Selected = true;
			Delegate?.DidSelectAnnotationView(this, view);
			DidSelectAnnotationView?.Invoke(this, new MKAnnotationViewEventArgs(view));
		}

		public void DeselectAnnotation(IMKAnnotation annotation, bool animated)
		{
			if (!selected.Remove(annotation)) return;
			var view = ViewForAnnotation(annotation);
			view.Selected = false;
			Delegate?.DidDeselectAnnotationView(this, view);
			DidDeselectAnnotationView?.Invoke(this, new MKAnnotationViewEventArgs(view));
		}


		/// <summary>Feeds the device's position, as the location service would; null tells the search failed.</summary>
		public void UpdateUserLocation(CLLocation location)
		{
			if (!ShowsUserLocation) return;
			if (location == null) {
				DidFailToLocateUser?.Invoke(this, new NSErrorEventArgs(new NSError(new NSString("kCLErrorDomain"), 0)));
				return;
			}
			UserLocation.Location = location;
			Delegate?.DidUpdateUserLocation(this, UserLocation);
		}

		public MKMapRect VisibleMapRect { get; set; } = MKMapRect.World;
		public void SetVisibleMapRect(MKMapRect rect, bool animated) => VisibleMapRect = rect;

		public CLLocationCoordinate2D CenterCoordinate
		{
			get => MKMapPoint.ToCoordinate(new MKMapPoint(VisibleMapRect.Origin.X + VisibleMapRect.Size.Width / 2, VisibleMapRect.Origin.Y + VisibleMapRect.Size.Height / 2));
			set {
				var c = MKMapPoint.FromCoordinate(value);
				VisibleMapRect = new MKMapRect(c.X - VisibleMapRect.Size.Width / 2, c.Y - VisibleMapRect.Size.Height / 2, VisibleMapRect.Size.Width, VisibleMapRect.Size.Height);
			}
		}
		public void SetCenterCoordinate(CLLocationCoordinate2D coordinate, bool animated) => CenterCoordinate = coordinate;

		public MKCoordinateRegion Region
		{
			get {
				var r = VisibleMapRect;
				var topLeft = MKMapPoint.ToCoordinate(r.Origin);
				var bottomRight = MKMapPoint.ToCoordinate(new MKMapPoint(r.Origin.X + r.Size.Width, r.Origin.Y + r.Size.Height));
				return new MKCoordinateRegion(CenterCoordinate, new MKCoordinateSpan(topLeft.Latitude - bottomRight.Latitude, bottomRight.Longitude - topLeft.Longitude));
			}
			set {
				var c = value.Center; var s = value.Span;
				var topLeft = MKMapPoint.FromCoordinate(new CLLocationCoordinate2D(c.Latitude + s.LatitudeDelta / 2, c.Longitude - s.LongitudeDelta / 2));
				var bottomRight = MKMapPoint.FromCoordinate(new CLLocationCoordinate2D(c.Latitude - s.LatitudeDelta / 2, c.Longitude + s.LongitudeDelta / 2));
				// The rect is set exactly as asked. MapKit adjusts a region set on it to fit the
				// view's aspect ratio, so Region can read back differently there.
				VisibleMapRect = new MKMapRect(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
			}
		}
		public void SetRegion(MKCoordinateRegion region, bool animated) => Region = region;

		/// <summary>The coordinate under a point of a view (the map itself or one placed over it).</summary>
		public CLLocationCoordinate2D ConvertPoint(CGPoint point, UIView toPointToCoordinateFromView)
		{
			var b = Bounds; var r = VisibleMapRect;
			// The view argument is ignored: the point is read in the map's own bounds, where
			// MapKit first converts it from that view's coordinates. Empty bounds give the centre
			// of the visible rect.
			double fx = b.Width > 0 ? (double)(point.X / b.Width) : 0.5, fy = b.Height > 0 ? (double)(point.Y / b.Height) : 0.5;
			return MKMapPoint.ToCoordinate(new MKMapPoint(r.Origin.X + fx * r.Size.Width, r.Origin.Y + fy * r.Size.Height));
		}
	}

	public partial class MKMapViewDelegate : NSObject
	{
		public virtual MKAnnotationView GetViewForAnnotation(MKMapView mapView, IMKAnnotation annotation) => null;
		public virtual void DidSelectAnnotationView(MKMapView mapView, MKAnnotationView view) { }
		public virtual void DidDeselectAnnotationView(MKMapView mapView, MKAnnotationView view) { }
		public virtual void CalloutAccessoryControlTapped(MKMapView mapView, MKAnnotationView view, UIControl control) { }
		public virtual void DidUpdateUserLocation(MKMapView mapView, MKUserLocation userLocation) { }
	}

	public partial class MKMapViewDelegate
	{
		public virtual MKOverlayRenderer OverlayRenderer(MKMapView mapView, IMKOverlay overlay) => null;
	}

	public delegate MKAnnotationView MKMapViewAnnotation(MKMapView mapView, IMKAnnotation annotation);

	/// <summary>The device's own position on the map: unknown until fed.</summary>
	public partial class MKUserLocation : NSObject, IMKAnnotation
	{
		public CLLocation Location { get; internal set; }
		public CLLocationCoordinate2D Coordinate => Location?.Coordinate ?? new CLLocationCoordinate2D();
		public string Title => "Current Location";
		public string Subtitle => null;
	}

	public enum MKMapType { Standard, Satellite, Hybrid }

	public class MKAnnotationViewEventArgs : EventArgs
	{
		public MKAnnotationViewEventArgs(MKAnnotationView view) { View = view; }
		public MKAnnotationView View { get; }
	}
}
