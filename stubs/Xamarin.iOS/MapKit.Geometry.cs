// Stand-in for Xamarin.iOS: MapKit map points, rects, sizes and coordinate regions. Map points are the spherical Mercator
// projection of the whole world onto a square of 2^28 points.
using System;
using CoreLocation;

namespace MapKit
{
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

	public partial struct MKMapRect
	{
		public MKMapRect(MKMapPoint origin, MKMapSize size) { Origin = origin; Size = size; }

		/// <summary>
		/// An origin at infinity, as MapKit's MKMapRect.Null has, gets no special case here, so the
		/// union stretches to infinity. MapKit's union returns the other rect.
		/// </summary>
		public static MKMapRect Union(MKMapRect a, MKMapRect b)
		{
			double x = Math.Min(a.Origin.X, b.Origin.X), y = Math.Min(a.Origin.Y, b.Origin.Y);
			double right = Math.Max(a.Origin.X + a.Size.Width, b.Origin.X + b.Size.Width);
			double bottom = Math.Max(a.Origin.Y + a.Size.Height, b.Origin.Y + b.Size.Height);
			return new MKMapRect(x, y, right - x, bottom - y);
		}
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

	public partial struct MKMapSize
	{
		public MKMapSize(double width, double height) { Width = width; Height = height; }

		public double Width { get; set; }
		public double Height { get; set; }
	}

	public partial struct MKCoordinateRegion
	{
		public MKCoordinateRegion(CLLocationCoordinate2D center, MKCoordinateSpan span) { Center = center; Span = span; }
		public CLLocationCoordinate2D Center { get; set; }
		public MKCoordinateSpan Span { get; set; }
	}

	public partial struct MKCoordinateSpan
	{
		public MKCoordinateSpan(double latitudeDelta, double longitudeDelta) { LatitudeDelta = latitudeDelta; LongitudeDelta = longitudeDelta; }
		public double LatitudeDelta { get; set; }
		public double LongitudeDelta { get; set; }
	}
}
