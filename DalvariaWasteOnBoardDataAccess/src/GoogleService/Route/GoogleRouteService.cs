using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using PolylineEncoder.Pcl.Net.Models;
using Dalvaria.WasteOnBoard.DataAccess.DORBENO;
using Dalvaria.WasteOnBoard.Model.Service.Google;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.DataAccess.GoogleService.Route
{
	public class GoogleRouteService
	{
		#region Private Constants

		private const string LogSource = "Google Route Service";
		/// <summary>
		/// Keep in step with the same template in GoogleRouteApi; both build the directions request
		/// identically.
		/// </summary>
		private const string RouteUrl = "http://maps.googleapis.com/maps/api/directions/json?origin={0}&destination={1}&sensor=true";

		#endregion

		/// <summary>
		/// The directions through the points, in their order: one leg from each point to the next.
		/// </summary>
		public GoogleRouteServiceResult GetRoute(IList<IGeoCoordinate> points)
		{
			var url = string.Format(RouteUrl, Text(points[0]), Text(points[points.Count - 1]));
			if (points.Count > 2)
				url += "&waypoints=" + string.Join("|", points.Skip(1).Take(points.Count - 2).Select(Text));
			GoogleRouteServiceResult result;
			try
			{
				using (var client = new WebClient())
					result = new GoogleRouteServiceResult(client.DownloadString(ServiceUrl(url)));
			}
			catch (WebException e)
			{
				Logger.Error(LogSource, e);
				result = new GoogleRouteServiceResult { Error = e.Message };
			}
			result.StartCoordinate = points[0];
			result.EndCoordinate = points[points.Count - 1];
			return result;
		}

		/// <summary>
		/// The route's legs between its jobs that have a place, in the jobs' order, keyed by the
		/// job numbers at both ends of the leg; none when there are fewer than two such jobs or the
		/// service gives no route.
		/// </summary>
		public void RetrieveWayPoints(Model.Route route, IEnumerable<Model.Job> jobs)
		{
			var stops = jobs.Where(j => j.HasValidAddress()).ToList();
			if (stops.Count < 2)
				return;
			var result = GetRoute(stops.Select(j => (IGeoCoordinate)new Coordinate(j.GeoLatitude, j.GeoLongitude)).ToList());
			if (result.Routes == null || result.Routes.Count != stops.Count - 1)
				return;
			var wayPoints = new Dictionary<string, GoogleRoute>();
			for (int i = 0; i < result.Routes.Count; i++)
				wayPoints[stops[i].JobNumber + "," + stops[i + 1].JobNumber] = result.Routes[i];
			route.WayPoints = wayPoints;
		}

		static string Text(IGeoCoordinate point)
		{
			return point.Latitude.ToString(CultureInfo.InvariantCulture) + "," + point.Longitude.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The directions service stands beside the geocoding service the app is pointed at.
		/// </summary>
		static string ServiceUrl(string url)
		{
			var geocoder = Artem.Google.Net.GeoClient.ServiceUrl;
			int at = geocoder.IndexOf("/maps/api/", StringComparison.Ordinal);
			return at < 0 ? url : geocoder.Substring(0, at) + url.Substring(url.IndexOf("/maps/api/", StringComparison.Ordinal));
		}
	}
}
