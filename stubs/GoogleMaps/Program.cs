// Stand-in for the Google Maps geocoding and directions web services (a plain working replacement, no
// Google data): it answers from an address table it is started with. Geocoding (/maps/api/geocode/xml)
// finds the table's places whose address holds every word asked (address -> coordinates) or the place
// nearest to a point (latlng -> address), in the XML layout the geocoding client reads. Directions
// (/maps/api/directions/json) go in straight legs between the given points (or table addresses), each leg
// with its great-circle distance, a duration at a fixed speed and its line as an encoded polyline, in the
// JSON layout the route service reads. Each request is printed as one line.
//   mono GoogleMaps.exe [ADDRESS-FILE] [PREFIX]    (defaults: addresses.txt beside it, http://127.0.0.1:8089/)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace GoogleMaps
{
	/// <summary>One place of the address table.</summary>
	class Place
	{
		public double Latitude, Longitude;
		public string Street, Number, PostalCode, City, Region, Country;

		public string Address
		{
			get { return Street + " " + Number + ", " + PostalCode + " " + City + ", " + Country; }
		}
	}

	public static class Program
	{
		/// <summary>The speed the durations of the legs are worked out at: 30 km/h, in metres a second.</summary>
		const double MetresPerSecond = 30000.0 / 3600.0;
		/// <summary>A point further than this from every place has no address.</summary>
		const double NearestPlaceMetres = 1000;

		static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
		static List<Place> places;

		static void Main(string[] args)
		{
			var file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "addresses.txt");
			var prefix = args.Length > 1 ? args[1] : "http://127.0.0.1:8089/";
			Start(file, prefix);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>Answers at the prefix from the address file until the listener is stopped (a test starts it so).</summary>
		public static HttpListener Start(string file, string prefix)
		{
			places = File.ReadAllLines(file).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split(';')).Select(f => new Place {
				Latitude = double.Parse(f[0], Invariant), Longitude = double.Parse(f[1], Invariant),
				Street = f[2], Number = f[3], PostalCode = f[4], City = f[5], Region = f[6], Country = f[7]
			}).ToList();

			var listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Console.WriteLine("Google maps stand-in at {0} with {1} places from {2}", prefix, places.Count, file);
			new Thread(() => {
				while (listener.IsListening)
				{
					HttpListenerContext context;
					try { context = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
					ThreadPool.QueueUserWorkItem(_ => Answer(context));
				}
			}) { IsBackground = true }.Start();
			return listener;
		}

		/// <summary>
		/// Any other query parameter, such as key, language or region, is ignored here, whereas the
		/// Google web service refuses a request without a valid API key with the status
		/// REQUEST_DENIED.
		/// </summary>
		static void Answer(HttpListenerContext context)
		{
			var request = context.Request;
			string body, type = "application/json";
			if (request.Url.AbsolutePath.EndsWith("/geocode/xml"))
			{
				body = Geocode(request.QueryString["address"], request.QueryString["latlng"], request.QueryString["components"]);
				type = "text/xml";
			}
			else if (request.Url.AbsolutePath.EndsWith("/directions/json"))
				body = Directions(request.QueryString["origin"], request.QueryString["destination"], request.QueryString["waypoints"]);
			else
			{
				context.Response.StatusCode = 404;
				body = "";
			}
			Console.WriteLine("[google] {0} -> {1}", request.RawUrl, context.Response.StatusCode == 404 ? "404" : Status(body, type));
			var bytes = Encoding.UTF8.GetBytes(body);
			context.Response.ContentType = type + "; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		static string Status(string body, string type)
		{
			return type == "text/xml" ? XDocument.Parse(body).Root.Element("status").Value : (string)JObject.Parse(body)["status"];
		}

		#region Geocoding

		static string Geocode(string address, string latlng, string components)
		{
			var answer = new XElement("GeocodeResponse");
			List<Place> found;
			if (latlng != null)
			{
				double latitude, longitude;
				if (!ParsePoint(latlng, out latitude, out longitude))
					return Reply(answer, "INVALID_REQUEST");
				found = places.Select(p => new { Place = p, Metres = Distance(latitude, longitude, p.Latitude, p.Longitude) })
					.Where(p => p.Metres <= NearestPlaceMetres).OrderBy(p => p.Metres).Take(1).Select(p => p.Place).ToList();
			}
			else if (!string.IsNullOrWhiteSpace(address))
			{
				found = Find(address);
				// "country:NL" keeps the places of that country.
				var country = (components ?? "").Split('|').Select(c => c.Split(':')).Where(c => c.Length == 2 && c[0] == "country").Select(c => c[1]).FirstOrDefault();
				if (country != null)
					found = found.Where(p => string.Equals(p.Country, country, StringComparison.OrdinalIgnoreCase)).ToList();
			}
			else
				return Reply(answer, "INVALID_REQUEST");

			foreach (var place in found)
			{
				// Every result is typed street_address and each component's short_name repeats its
				// long_name, where Google gives its own result types and abbreviations such as a
				// two-letter country code.
				answer.Add(new XElement("result",
					new XElement("type", "street_address"),
					new XElement("formatted_address", place.Address),
					Component(place.Number, place.Number, "street_number"),
					Component(place.Street, place.Street, "route"),
					Component(place.City, place.City, "locality"),
					Component(place.Region, place.Region, "administrative_area_level_1"),
					Component(place.Country, place.Country, "country"),
					Component(place.PostalCode, place.PostalCode, "postal_code"),
					new XElement("geometry", new XElement("location",
						new XElement("lat", place.Latitude.ToString(Invariant)),
						new XElement("lng", place.Longitude.ToString(Invariant))))));
			}
			return Reply(answer, found.Count > 0 ? "OK" : "ZERO_RESULTS");
		}

		static string Reply(XElement answer, string status)
		{
			answer.AddFirst(new XElement("status", status));
			return new XDocument(new XDeclaration("1.0", "UTF-8", null), answer).ToString();
		}

		static XElement Component(string longName, string shortName, string type)
		{
			return new XElement("address_component", new XElement("long_name", longName), new XElement("short_name", shortName), new XElement("type", type));
		}

		/// <summary>The places whose address holds every word of the text asked.</summary>
		static List<Place> Find(string address)
		{
			var words = Words(address);
			return places.Where(p => {
				var known = Words(p.Address);
				return words.All(known.Contains);
			}).ToList();
		}

		static HashSet<string> Words(string text)
		{
			return new HashSet<string>(text.ToLowerInvariant().Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries));
		}

		#endregion

		#region Directions

		static string Directions(string origin, string destination, string waypoints)
		{
			var stops = new List<string> { origin };
			if (!string.IsNullOrEmpty(waypoints))
				stops.AddRange(waypoints.Split('|'));
			stops.Add(destination);
			if (stops.Any(string.IsNullOrWhiteSpace))
				return new JObject { ["status"] = "INVALID_REQUEST", ["routes"] = new JArray() }.ToString();

			var points = new List<double[]>();
			foreach (var stop in stops)
			{
				double latitude, longitude;
				if (ParsePoint(stop, out latitude, out longitude))
					points.Add(new[] { latitude, longitude });
				else
				{
					var place = Find(stop).FirstOrDefault();
					if (place == null)
						return new JObject { ["status"] = "NOT_FOUND", ["routes"] = new JArray() }.ToString();
					points.Add(new[] { place.Latitude, place.Longitude });
				}
			}

			var legs = new JArray();
			for (int i = 1; i < points.Count; i++)
			{
				double[] from = points[i - 1], to = points[i];
				var metres = Math.Round(Distance(from[0], from[1], to[0], to[1]));
				var seconds = Math.Round(metres / MetresPerSecond);
				var distance = new JObject { ["text"] = (metres / 1000).ToString("0.0", Invariant) + " km", ["value"] = (long)metres };
				var duration = new JObject { ["text"] = Math.Max(1, Math.Round(seconds / 60)) + " mins", ["value"] = (long)seconds };
				// Each leg holds this single straight step, while Google splits a leg into one
				// step per manoeuvre along the roads.
				var step = new JObject {
					["distance"] = distance, ["duration"] = duration,
					["start_location"] = Location(from), ["end_location"] = Location(to),
					["html_instructions"] = "Head " + Heading(from, to) + " to " + Location(to)["lat"] + "," + Location(to)["lng"],
					["polyline"] = new JObject { ["points"] = Encode(new[] { from, to }) },
					["travel_mode"] = "DRIVING"
				};
				legs.Add(new JObject {
					["distance"] = distance.DeepClone(), ["duration"] = duration.DeepClone(),
					["start_location"] = Location(from), ["end_location"] = Location(to),
					["steps"] = new JArray(step)
				});
			}
			var route = new JObject { ["legs"] = legs, ["overview_polyline"] = new JObject { ["points"] = Encode(points) }, ["summary"] = "" };
			return new JObject { ["status"] = "OK", ["routes"] = new JArray(route) }.ToString();
		}

		static JObject Location(double[] point)
		{
			return new JObject { ["lat"] = point[0], ["lng"] = point[1] };
		}

		static string Heading(double[] from, double[] to)
		{
			double lat1 = Rad(from[0]), lat2 = Rad(to[0]), dLon = Rad(to[1] - from[1]);
			var degrees = (Math.Atan2(Math.Sin(dLon) * Math.Cos(lat2), Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon)) * 180 / Math.PI + 360) % 360;
			return new[] { "north", "northeast", "east", "southeast", "south", "southwest", "west", "northwest" }[(int)Math.Round(degrees / 45) % 8];
		}

		/// <summary>Google's encoded polyline: each coordinate as the difference to the one before, in 1e-5 degrees.</summary>
		static string Encode(IEnumerable<double[]> points)
		{
			var text = new StringBuilder();
			long lastLat = 0, lastLng = 0;
			foreach (var point in points)
			{
				long lat = (long)Math.Round(point[0] * 1e5), lng = (long)Math.Round(point[1] * 1e5);
				foreach (var delta in new[] { lat - lastLat, lng - lastLng })
				{
					long rest = delta < 0 ? ~(delta << 1) : delta << 1;
					for (; rest >= 0x20; rest >>= 5)
						text.Append((char)((0x20 | (rest & 0x1f)) + 63));
					text.Append((char)(rest + 63));
				}
				lastLat = lat;
				lastLng = lng;
			}
			return text.ToString();
		}

		#endregion

		/// <summary>"lat,lng" within the earth's range.</summary>
		static bool ParsePoint(string text, out double latitude, out double longitude)
		{
			latitude = longitude = 0;
			var parts = text.Split(',');
			return parts.Length == 2
				&& double.TryParse(parts[0], NumberStyles.Float, Invariant, out latitude) && double.TryParse(parts[1], NumberStyles.Float, Invariant, out longitude)
				&& Math.Abs(latitude) <= 90 && Math.Abs(longitude) <= 180;
		}

		static double Rad(double degrees)
		{
			return degrees * Math.PI / 180;
		}

		/// <summary>Great-circle distance in metres.</summary>
		static double Distance(double lat1, double lng1, double lat2, double lng2)
		{
			double dLat = Rad(lat2 - lat1), dLng = Rad(lng2 - lng1);
			double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(Rad(lat1)) * Math.Cos(Rad(lat2)) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
			return 2 * 6371000 * Math.Asin(Math.Min(1, Math.Sqrt(h)));
		}
	}
}
