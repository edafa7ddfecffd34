/*
 * A map annotation fixed at one coordinate, given directly or copied from a geo coordinate's
 * latitude and longitude, and always titled "Finish".
 */
using System;
using CoreLocation;
using PolylineEncoder.Pcl.Net.Models;
using MapKit;

namespace WasteOnBoard.Map.Annotation
{
	public partial class FinishAnnotation : MKAnnotation
	{
		readonly CLLocationCoordinate2D _clCoordinate;

		public override CLLocationCoordinate2D Coordinate => _clCoordinate;

		public FinishAnnotation(CLLocationCoordinate2D clCoordinate)
		{
			_clCoordinate = clCoordinate;
		}

		public FinishAnnotation(IGeoCoordinate coordinate)
		{
			_clCoordinate = new CLLocationCoordinate2D(coordinate.Latitude, coordinate.Longitude);
		}

		public override String Title
		{
			get
			{
				return "Finish";
			}
		}
	}
}
