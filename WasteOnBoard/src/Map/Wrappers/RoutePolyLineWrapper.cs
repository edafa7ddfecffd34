using System;
using System.Collections.Generic;
using System.Linq;
using MapKit;
using CoreLocation;
using UIKit;
using PolylineEncoder.Pcl.Net.Models;
using PolylineEncoder.Pcl.Net;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Map.Wrappers
{
	public partial class RoutePolyLineWrapper : MKOverlay
	{
		/// <summary>
		/// Object for Thread safety 
		/// </summary>
		private readonly object _syncroot;

		/// <summary>
		/// Gets or sets the line that we will draw. It's just our copy of the properties to have
		/// all there in one place
		/// </summary>
		/// <value>The line.</value>
		private MKPolyline _line;
		/// <summary>
		/// Setting any value rebuilds the line from Coordinates; the value passed in is ignored.
		/// The bounding rect is computed first.
		/// </summary>
		public MKPolyline Line
		{
			set
			{
				CalculateBoundingMapRect();
				_line = MKPolyline.FromCoordinates(Coordinates.ToArray());
			}
		}

		/// <summary>
		/// A second polyline that shows what was already driven in the tour
		/// </summary>
		/// <value>The finish line.</value>
		public MKPolyline FinishLine { get; private set; }

		public double Distance { get; private set; }

		public CLLocationCoordinate2D LastCoordinate
		{
			set
			{
				// No finish line is produced until a route line has been set.
				if (_line != null)
				{
					FinishLine = _line.Trim(value, (MKPolylineResolution)CLLocationDistance.MaxDistance);
				}
			}
		}
		private UIColor _lineColor;
		public UIColor LineColor
		{
			set
			{
				_lineColor = value;
			}
		}

		/// <summary>
		/// The route's points, decoded from the encoded polyline it was made with.
		/// </summary>
		public List<CLLocationCoordinate2D> Coordinates { get; private set; }

		public RoutePolyLineWrapper(string encodedString)
		{
			_syncroot = new object();
			Coordinates = new TrackEncoder().DecodePoints(encodedString).Select(p => new CLLocationCoordinate2D(p.Location.Latitude, p.Location.Longitude)).ToList();
		}

		/// <summary>
		/// The route whose legs (its way points) this line draws, or null for a line made from an
		/// encoded string.
		/// </summary>
		public Route Route { get; private set; }

		/// <summary>
		/// The route's line: the points of its legs' steps, in order.
		/// </summary>
		public RoutePolyLineWrapper(Route route)
		{
			_syncroot = new object();
			Route = route;
			var encoder = new TrackEncoder();
			Coordinates = (route.WayPoints == null ? Enumerable.Empty<string>() : route.WayPoints.Values.Where(w => w != null).SelectMany(w => w.PolyLines))
				.SelectMany(line => encoder.DecodePoints(line)).Select(p => new CLLocationCoordinate2D(p.Location.Latitude, p.Location.Longitude)).ToList();
		}

		private void CalculateBoundingMapRect()
		{
			// Max and Min throw on an empty coordinate sequence, so Coordinates must hold at least
			// one point.
			double maxX = Coordinates.Max(x => x.Longitude);
			double minX = Coordinates.Min(x => x.Longitude);
			double maxY = Coordinates.Max(x => x.Latitude);
			double minY = Coordinates.Min(x => x.Latitude);

			lock (_syncroot)
			{
				//Distance is the diagonal distance drawn from top-left corner to the bottom-right corner (not bearing based though!!)
				Distance = GpsUtil.DistanceBetweenPoints(new LocationData(minY, minX), new LocationData(maxY, maxX));
			}

			//This might not be the fastest way of doing it... But it's free!!
			lock (_syncroot)
			{
				// Latitude is used as the Y axis and longitude as the X axis, so "top" here is the
				// minimum latitude.
				var topLeft = new CLLocationCoordinate2D(minY, minX);
				var topRight = new CLLocationCoordinate2D(minY, maxX);
				var bottomRight = new CLLocationCoordinate2D(maxY, maxX);

				var p1 = MKMapPoint.FromCoordinate(topLeft);
				var p2 = MKMapPoint.FromCoordinate(topRight);
				var p3 = MKMapPoint.FromCoordinate(bottomRight);

				// Width and height in map points come from the corner differences; a single point
				// gives a zero-size rect at that point.
				var top = p2.X - p1.X;
				var right = p2.Y - p3.Y;

				BoundingMapRect = new MKMapRect
				{
					Size = new MKMapSize(top, right),
					Origin = new MKMapPoint(p1.X, p3.Y)
				};
			}
		}
	}
}
