// Stand-in for the Artem.Google.Net geocoding client: asks the geocoding service at GeoClient.ServiceUrl (Google's XML answer format) over HTTP.
using System;
using System.Globalization;
using System.Net;
using System.Xml;

namespace Artem.Web
{
	public class ErrorEventArgs : EventArgs
	{
		public ErrorEventArgs(string message)
		{
			Message = message;
		}

		public string Message { get; private set; }
	}
}

namespace Artem.Google.Net
{
	/// <summary>The service's status of an answer ("ZERO_RESULTS" is ZeroResults).</summary>
	public enum GeoStatus
	{
		Ok,
		ZeroResults,
		OverQueryLimit,
		RequestDenied,
		InvalidRequest,
		UnknownError
	}

	public class GeoLocation
	{
		public GeoLocation(double latitude, double longitude)
		{
			if (latitude < -90 || latitude > 90)
				throw new ArgumentOutOfRangeException("latitude", latitude, "Latitude must lie in [-90..90]");
			if (longitude < -180 || longitude > 180)
				throw new ArgumentOutOfRangeException("longitude", longitude, "Longitude must lie in [-180..180]");
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; private set; }
		public double Longitude { get; private set; }

		public override string ToString()
		{
			return Latitude.ToString(CultureInfo.InvariantCulture) + "," + Longitude.ToString(CultureInfo.InvariantCulture);
		}
	}

	public class GeoBounds
	{
		public GeoBounds(GeoLocation northEast, GeoLocation southWest)
		{
			if (northEast == null)
				throw new ArgumentNullException("northEast");
			if (southWest == null)
				throw new ArgumentNullException("southWest");
			if (northEast.Latitude < southWest.Latitude)
				throw new ArgumentException("The north-east corner lies south of the south-west corner");
			NorthEast = northEast;
			SouthWest = southWest;
		}

		public GeoLocation NorthEast { get; private set; }
		public GeoLocation SouthWest { get; private set; }

		public override string ToString()
		{
			return SouthWest + "|" + NorthEast;
		}
	}

	public partial class GeoResult
	{
		public string FormattedAddress { get; internal set; }
		public GeoLocation Location { get; internal set; }
	}

	public class GeoResponse
	{
		public GeoResponse(GeoStatus status, GeoResult[] results)
		{
			Status = status;
			Results = results;
		}

		public GeoStatus Status { get; private set; }
		public GeoResult[] Results { get; private set; }
		public int Count { get { return Results.Length; } }
	}

	/// <summary>The query string of a geocoding request.</summary>
	public abstract class GeoRequest
	{
		public abstract string Query { get; }

		protected static string Parameter(string name, object value)
		{
			return value == null ? "" : "&" + name + "=" + Uri.EscapeDataString(value.ToString());
		}
	}

	/// <summary>Address to places; components narrows the search, bounds prefers places inside it.</summary>
	public class ForwardGeoRequest : GeoRequest
	{
		public ForwardGeoRequest(string address, string components, GeoBounds bounds)
		{
			Address = address;
			Components = components;
			Bounds = bounds;
		}

		public string Address { get; private set; }
		public string Components { get; private set; }
		public GeoBounds Bounds { get; private set; }

		public override string Query
		{
			get { return Parameter("address", Address).Substring(1) + Parameter("components", Components) + Parameter("bounds", Bounds); }
		}
	}

	/// <summary>Point to addresses.</summary>
	public class ReverseGeoRequest : GeoRequest
	{
		public ReverseGeoRequest(double latitude, double longitude)
		{
			Location = new GeoLocation(latitude, longitude);
		}

		public GeoLocation Location { get; private set; }

		public override string Query
		{
			get { return Parameter("latlng", Location).Substring(1); }
		}
	}

	public class GeoClient
	{
		/// <summary>The geocoding service: WOB_GEOCODER_URL, else the one on this machine.</summary>
		public static string ServiceUrl { get; set; } =
			Environment.GetEnvironmentVariable("WOB_GEOCODER_URL") ?? "http://127.0.0.1:8089/maps/api/geocode/xml";

		/// <summary>Raised when the service can't be asked or refuses the request.</summary>
		public event EventHandler<Artem.Web.ErrorEventArgs> Error;

		/// <summary>Asks the service; on failure Error is raised and the answer holds no result.</summary>
		public GeoResponse GetGeoResponse(GeoRequest request)
		{
			XmlDocument doc = new XmlDocument();
			try {
				HttpWebRequest http = (HttpWebRequest) WebRequest.Create(ServiceUrl + "?" + request.Query);
				using (WebResponse response = http.GetResponse())
					doc.Load(response.GetResponseStream());
			} catch (Exception ex) when (ex is WebException || ex is XmlException) {
				OnError(ex.Message);
				return new GeoResponse(GeoStatus.UnknownError, new GeoResult[0]);
			}

			GeoStatus status;
			string statusText = doc.SelectSingleNode("/GeocodeResponse/status")?.InnerText ?? "";
			if (!Enum.TryParse(statusText.Replace("_", ""), true, out status))
				status = GeoStatus.UnknownError;
			if (status != GeoStatus.Ok && status != GeoStatus.ZeroResults)
				OnError(doc.SelectSingleNode("/GeocodeResponse/error_message")?.InnerText ?? statusText);

			XmlNodeList nodes = doc.SelectNodes("/GeocodeResponse/result");
			GeoResult[] results = new GeoResult[nodes.Count];
			for (int i = 0; i < nodes.Count; i++) {
				results[i] = new GeoResult {
					FormattedAddress = nodes[i].SelectSingleNode("formatted_address")?.InnerText,
					Location = new GeoLocation(Coordinate(nodes[i], "lat"), Coordinate(nodes[i], "lng")),
					AddressComponents = GeoAddressComponent.Parse(nodes[i])
				};
			}
			return new GeoResponse(status, results);
		}

		private static double Coordinate(XmlNode result, string name)
		{
			return double.Parse(result.SelectSingleNode("geometry/location/" + name).InnerText, CultureInfo.InvariantCulture);
		}

		private void OnError(string message)
		{
			Error?.Invoke(this, new Artem.Web.ErrorEventArgs(message));
		}
	}
}
