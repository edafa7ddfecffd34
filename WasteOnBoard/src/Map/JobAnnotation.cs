using System;
using MapKit;
using CoreLocation;

using Dalvaria.WasteOnBoard.Model;
using Foundation;
using UIKit;
using ObjCRuntime;

namespace WasteOnBoard.Map
{
	/// <summary>
	/// Map annotation for a job. Its coordinate is fixed, and SetCoordinate throws if MapKit or a
	/// drag tries to move it.
	/// </summary>
	public class JobAnnotation : MKAnnotation
	{
		public JobAnnotation (Job job)
		{
			Job = job;
		}

		/// <summary>The job this pin marks.</summary>
		public Job Job { get; private set; }

		public override CLLocationCoordinate2D Coordinate
		{
			get { return new CLLocationCoordinate2D (Job.GeoLatitude, Job.GeoLongitude); }
		}

		public override void SetCoordinate (CLLocationCoordinate2D value)
		{
			throw new InvalidOperationException ();
		}

		public override string Title
		{
			get { return Job.JobNumber + " " + Job.CustName; }
		}

		public override string Subtitle
		{
			get { return Job.CustAddress1; }
		}

		/// <summary>
		/// The pin view of any annotation on the map: a job, depot, tip site or fuel station pin by
		/// its type; null (the map's own view) for the user's location and the others.
		/// </summary>
		public static MKAnnotationView GetViewForAnnotation (MKMapView mapView, IMKAnnotation annotation)
		{
			if (annotation is JobAnnotation)
				return new JobAnnotationView { Annotation = annotation, Job = ((JobAnnotation) annotation).Job };
			if (annotation is DepotAnnotation)
				return new DepotAnnotationView { Annotation = annotation };
			if (annotation is TipSiteAnnotation)
				return new TipSiteAnnotationView { Annotation = annotation };
			if (annotation is FuelStationAnnotation)
				return new FuelStationAnnotationView { Annotation = annotation };
			return null;
		}
	}
}
