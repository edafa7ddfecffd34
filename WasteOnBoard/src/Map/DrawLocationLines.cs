using System.Collections.Generic;
using System.Linq;
using CoreLocation;
using MapKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.GpsTrack;

namespace WasteOnBoard.Map
{
	/// <summary>
	/// A predefined line of a route: one leg (way point) of the route, drawn while the jobs keep
	/// the order the leg was computed for.
	/// </summary>
	public class LocationLine
	{
		/// <summary>The key of the jobs the leg was computed for (see DrawLocationLines.JobIdsKey).</summary>
		public string JobIds;
		public string Description;
		public MKPolyline GeoLine;
	}

	public static class DrawLocationLines
	{
		/// <summary>
		/// The key of jobs in their order: their job numbers joined by commas.
		/// </summary>
		public static string JobIdsKey (IEnumerable<Job> jobs)
		{
			return string.Join (",", jobs.Select (j => j.JobNumber));
		}

		/// <summary>
		/// The legs of the session's routes, keyed as the routes store them; null without routes.
		/// </summary>
		public static List<LocationLine> Lines (Session session)
		{
			if (session.Routes == null)
				return null;
			var encoder = new TrackEncoder ();
			return session.Routes.Where (r => r.WayPoints != null).SelectMany (r => r.WayPoints).Where (w => w.Value != null)
				.Select (w => new LocationLine {
					JobIds = w.Key,
					Description = w.Key + ": " + w.Value.Distance + " km, " + w.Value.DurationStr,
					GeoLine = MKPolyline.FromCoordinates (w.Value.PolyLines.SelectMany (l => encoder.DecodePoints (l))
						.Select (p => new CLLocationCoordinate2D (p.Location.Latitude, p.Location.Longitude)).ToArray ())
				}).ToList ();
		}
	}
}
