/*
 * Turns the JSON text of a Google Directions response into GoogleRoute objects, one for each leg
 * of the first route, with each leg's steps attached. The string constructor parses at once. The
 * empty constructor leaves Routes null, and GoogleRouteService uses it when the request fails,
 * setting only Error. When the status is not OK, Error takes the service's error message or else
 * the status itself, and Routes stays null. The start and end coordinates are not parsed here; the
 * caller sets them afterwards.
 */
using System.Collections.Generic;
using System.Diagnostics;

using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using PolylineEncoder.Pcl.Net.Models;

using Dalvaria.WasteOnBoard.Model.Service.Google;

namespace Dalvaria.WasteOnBoard.DataAccess.GoogleService.Route
{
	public class GoogleRouteServiceResult
	{
		#region Private Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<GoogleRoute> _googleRoutes;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IGeoCoordinate _startCoordinate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IGeoCoordinate _endCoordinate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _error;

		#endregion

		#region Public Properties

		/// <summary>
		/// There is no setter: the list is filled only by ParseGoogleRoutes on an OK response.
		/// </summary>
		public List<GoogleRoute> Routes
		{
			get
			{
				return _googleRoutes;
			}
		}

		public IGeoCoordinate StartCoordinate
		{
			get
			{
				return _startCoordinate;
			}
			set
			{
				_startCoordinate = value;
			}
		}

		public IGeoCoordinate EndCoordinate
		{
			get
			{
				return _endCoordinate;
			}
			set
			{
				_endCoordinate = value;
			}
		}

		public string Error
		{
			get
			{
				return _error;
			}
			set
			{
				_error = value;
			}
		}

		#endregion

		#region Contructor

		public GoogleRouteServiceResult()
		{
		}

		public GoogleRouteServiceResult(string result)
		{
			ParseGoogleRoutes(result);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Distances are converted from metres to kilometres, so a leg value of 2500 gives a
		/// Distance of 2.5. Durations keep the service's seconds and display text, and a step
		/// without a maneuver gets null.
		/// </summary>
		public void ParseGoogleRoutes(string request)
		{
			var answer = JObject.Parse(request);
			var status = (string)answer["status"];
			if (status != "OK")
			{
				Error = (string)answer["error_message"] ?? status;
				return;
			}
			// The first route the service gives, one GoogleRoute for each of its legs.
			_googleRoutes = answer["routes"][0]["legs"].Select(leg => new GoogleRoute
			{
				Distance = (double)leg["distance"]["value"] / 1000.0,
				DurationInSec = (int)leg["duration"]["value"],
				DurationStr = (string)leg["duration"]["text"],
				StartCoordinate = Coordinate(leg["start_location"]),
				EndCoordinate = Coordinate(leg["end_location"]),
				Steps = leg["steps"].Select(step => new GoogleRouteStep
				{
					Distance = (string)step["distance"]["text"],
					Duration = (string)step["duration"]["text"],
					StartGeoCoordinate = Coordinate(step["start_location"]),
					EndGeoCoordinate = Coordinate(step["end_location"]),
					HtmlInstructions = (string)step["html_instructions"],
					Line = (string)step["polyline"]["points"],
					Maneuver = (string)step["maneuver"]
				}).ToList()
			}).ToList();
		}

		/// <summary>
		/// Builds the double-based DORBENO Coordinate from a location's lat and lng fields.
		/// </summary>
		static IGeoCoordinate Coordinate(JToken location)
		{
			return new DORBENO.Coordinate((double)location["lat"], (double)location["lng"]);
		}

		#endregion
	}
}
