// Stand-in for Xamarin.iOS: MapKit's map view as the app's map screens (002 Map/) call it. The map keeps its
// annotations, overlays, selection and visible rect (region and centre are views of that rect), asks its
// delegate or GetViewForAnnotation for annotation views, and tells its delegate and events what happens
// (a selection, a user location fed with UpdateUserLocation). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using CoreLocation;
using Foundation;
using UIKit;

namespace MapKit
{
	public enum MKMapType { Standard, Satellite, Hybrid }

	public interface IMKAnnotation
	{
		CLLocationCoordinate2D Coordinate { get; }
		string Title { get; }
		string Subtitle { get; }
	}

	public interface IMKOverlay : IMKAnnotation
	{
		MKMapRect BoundingMapRect { get; }
	}

	public abstract partial class MKAnnotation : IMKAnnotation { }

	public partial class MKOverlay : IMKOverlay
	{
		public virtual CLLocationCoordinate2D Coordinate => MKMapPoint.ToCoordinate(new MKMapPoint(BoundingMapRect.Origin.X + BoundingMapRect.Size.Width / 2, BoundingMapRect.Origin.Y + BoundingMapRect.Size.Height / 2));
		public virtual string Title => null;
		public virtual string Subtitle => null;
	}

	/// <summary>A place found for a coordinate: an annotation at that coordinate.</summary>
	public partial class MKPlacemark : IMKAnnotation
	{
		public CLLocationCoordinate2D Coordinate { get; set; }
		public string Title => string.Join(" ", new[] { SubThoroughfare, Thoroughfare }.Where(s => !string.IsNullOrEmpty(s)));
		public string Subtitle => string.Join(" ", new[] { PostalCode, Locality }.Where(s => !string.IsNullOrEmpty(s)));
	}

	public partial struct MKMapPoint
	{
		/// <summary>The coordinate of a map point (inverse of FromCoordinate).</summary>
		public static CLLocationCoordinate2D ToCoordinate(MKMapPoint point)
		{
			var lon = point.X / WorldSize * 360 - 180;
			var lat = Math.Atan(Math.Sinh(Math.PI * (1 - 2 * point.Y / WorldSize))) * 180 / Math.PI;
			return new CLLocationCoordinate2D(lat, lon);
		}
	}

	public partial struct MKMapRect
	{
		public MKMapRect(MKMapPoint origin, MKMapSize size) { Origin = origin; Size = size; }

		public static MKMapRect Union(MKMapRect a, MKMapRect b)
		{
			double x = Math.Min(a.Origin.X, b.Origin.X), y = Math.Min(a.Origin.Y, b.Origin.Y);
			double right = Math.Max(a.Origin.X + a.Size.Width, b.Origin.X + b.Size.Width);
			double bottom = Math.Max(a.Origin.Y + a.Size.Height, b.Origin.Y + b.Size.Height);
			return new MKMapRect(x, y, right - x, bottom - y);
		}
	}

	public partial struct MKCoordinateSpan
	{
		public MKCoordinateSpan(double latitudeDelta, double longitudeDelta) { LatitudeDelta = latitudeDelta; LongitudeDelta = longitudeDelta; }
		public double LatitudeDelta { get; set; }
		public double LongitudeDelta { get; set; }
	}

	public partial struct MKCoordinateRegion
	{
		public MKCoordinateRegion(CLLocationCoordinate2D center, MKCoordinateSpan span) { Center = center; Span = span; }
		public CLLocationCoordinate2D Center { get; set; }
		public MKCoordinateSpan Span { get; set; }
	}

	/// <summary>The device's own position on the map: unknown until fed.</summary>
	public partial class MKUserLocation : NSObject, IMKAnnotation
	{
		public CLLocation Location { get; internal set; }
		public CLLocationCoordinate2D Coordinate => Location?.Coordinate ?? new CLLocationCoordinate2D();
		public string Title => "Current Location";
		public string Subtitle => null;
	}

	public partial class MKAnnotationView
	{
		public MKAnnotationView() { }
		public MKAnnotationView(IMKAnnotation annotation, string reuseIdentifier) { Annotation = annotation; ReuseIdentifier = reuseIdentifier; }

		public virtual IMKAnnotation Annotation { get; set; }
		public string ReuseIdentifier { get; }
		public virtual bool Selected { get; set; }
		public virtual bool CanShowCallout { get; set; }
		public virtual UIImage Image { get; set; }
		public virtual UIView RightCalloutAccessoryView { get; set; }
	}

	public class MKAnnotationViewEventArgs : EventArgs
	{
		public MKAnnotationViewEventArgs(MKAnnotationView view) { View = view; }
		public MKAnnotationView View { get; }
	}

	public delegate MKAnnotationView MKMapViewAnnotation(MKMapView mapView, IMKAnnotation annotation);

	public partial class MKMapViewDelegate : NSObject
	{
		public virtual MKAnnotationView GetViewForAnnotation(MKMapView mapView, IMKAnnotation annotation) => null;
		public virtual void DidSelectAnnotationView(MKMapView mapView, MKAnnotationView view) { }
		public virtual void DidDeselectAnnotationView(MKMapView mapView, MKAnnotationView view) { }
		public virtual void CalloutAccessoryControlTapped(MKMapView mapView, MKAnnotationView view, UIControl control) { }
		public virtual void DidUpdateUserLocation(MKMapView mapView, MKUserLocation userLocation) { }
	}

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
		public IMKAnnotation[] SelectedAnnotations => selected.ToArray();

		public void AddAnnotation(IMKAnnotation annotation) { if (annotation != null && !annotations.Contains(annotation)) annotations.Add(annotation); }
		public void AddAnnotations(params IMKAnnotation[] items) { foreach (var a in items) AddAnnotation(a); }
		public void RemoveAnnotation(IMKAnnotation annotation) { annotations.Remove(annotation); selected.Remove(annotation); views.Remove(annotation); }
		public void RemoveAnnotations(params IMKAnnotation[] items) { foreach (var a in items) RemoveAnnotation(a); }

		public void AddOverlay(IMKOverlay overlay) { if (overlay != null) overlays.Add(overlay); }
		public void AddOverlays(params IMKOverlay[] items) { foreach (var o in items) AddOverlay(o); }
		public void RemoveOverlay(IMKOverlay overlay) => overlays.Remove(overlay);
		public void RemoveOverlays(params IMKOverlay[] items) { foreach (var o in items) overlays.Remove(o); }

		/// <summary>The view of an annotation on the map: made once, by GetViewForAnnotation or the delegate.</summary>
		public MKAnnotationView ViewForAnnotation(IMKAnnotation annotation)
		{
			if (annotation == null || !annotations.Contains(annotation)) return null;
			if (!views.TryGetValue(annotation, out var view)) {
				view = GetViewForAnnotation != null ? GetViewForAnnotation(this, annotation) : Delegate?.GetViewForAnnotation(this, annotation);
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

		/// <summary>A tap on an annotation view's callout control.</summary>
		public void TapCalloutAccessoryControl(IMKAnnotation annotation, UIControl control) => Delegate?.CalloutAccessoryControlTapped(this, ViewForAnnotation(annotation), control);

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
				VisibleMapRect = new MKMapRect(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
			}
		}
		public void SetRegion(MKCoordinateRegion region, bool animated) => Region = region;

		/// <summary>The coordinate under a point of a view (the map itself or one placed over it).</summary>
		public CLLocationCoordinate2D ConvertPoint(CGPoint point, UIView toPointToCoordinateFromView)
		{
			var b = Bounds; var r = VisibleMapRect;
			double fx = b.Width > 0 ? (double)(point.X / b.Width) : 0.5, fy = b.Height > 0 ? (double)(point.Y / b.Height) : 0.5;
			return MKMapPoint.ToCoordinate(new MKMapPoint(r.Origin.X + fx * r.Size.Width, r.Origin.Y + fy * r.Size.Height));
		}
	}
}

namespace MapKit
{
	public partial class MKReverseGeocoder
	{
		/// <summary>True from Start until the answer is given or the lookup is cancelled.</summary>
		public bool Querying { get; private set; }

		public void Cancel() => Querying = false;
	}
}
