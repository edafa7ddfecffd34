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
			get { return ""; }
		}

		public override string Subtitle
		{
			get { return ""; }
		}
	}
}
