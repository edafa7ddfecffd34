// Stand-in for Xamarin.iOS: where the device's reverse geocoder finds its places. It asks the geocoding
// service on this machine (WOB_GEOCODER_URL, the setting the geocoding client reads, else the Google maps
// stand-in's address) for the address of the coordinate, in Google's XML answer layout.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using CoreLocation;

namespace MapKit
{
	public partial class MKReverseGeocoder
	{
		/// <summary>The place the service gives for the coordinate; null when it gives none or can't be asked.</summary>
		static MKPlacemark AskGeocodingService(CLLocationCoordinate2D coordinate)
		{
			var service = Environment.GetEnvironmentVariable("WOB_GEOCODER_URL") ?? "http://127.0.0.1:8089/maps/api/geocode/xml";
			XElement result;
			try {
				var answer = XDocument.Load(service + "?latlng=" + coordinate.Latitude.ToString(CultureInfo.InvariantCulture) + "," + coordinate.Longitude.ToString(CultureInfo.InvariantCulture));
				result = answer.Root.Element("result");
			} catch (Exception ex) when (ex is WebException || ex is XmlException) {
				return null;
			}
			if (result == null)
				return null;
			Func<string, string> part = type => result.Elements("address_component").FirstOrDefault(c => c.Elements("type").Any(t => t.Value == type))?.Element("long_name")?.Value;
			return new MKPlacemark {
				Coordinate = coordinate,
				Name = result.Element("formatted_address")?.Value,
				SubThoroughfare = part("street_number"),
				Thoroughfare = part("route"),
				PostalCode = part("postal_code"),
				Locality = part("locality"),
				AdministrativeArea = part("administrative_area_level_1"),
				CountryCode = part("country")
			};
		}
	}
}
