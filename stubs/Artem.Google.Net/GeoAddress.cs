// Stand-in for the Artem.Google.Net geocoding client (part 2): the address components of a result,
// read from the service's XML answer ("address_component" with long_name, short_name and types).
using System;
using System.Linq;
using System.Xml;

namespace Artem.Google.Net
{
	/// <summary>The kind of an address component; a type the app does not use is Unknown.</summary>
	public enum GeoAddressType
	{
		Unknown,
		StreetAddress,
		StreetNumber,
		Route,
		Subpremise,
		Locality,
		AdministrativeAreaLevel1,
		PostalCode
	}

	public class GeoAddressComponent
	{
		public string LongName { get; internal set; }
		public string ShortName { get; internal set; }
		public GeoAddressType[] Types { get; internal set; }

		/// <summary>"street_number" is StreetNumber, "administrative_area_level_1" is AdministrativeAreaLevel1.</summary>
		internal static GeoAddressComponent[] Parse(XmlNode result)
		{
			return result.SelectNodes("address_component").Cast<XmlNode>().Select(node => new GeoAddressComponent {
				LongName = node.SelectSingleNode("long_name")?.InnerText,
				ShortName = node.SelectSingleNode("short_name")?.InnerText,
				Types = node.SelectNodes("type").Cast<XmlNode>().Select(type => {
					GeoAddressType value;
					return Enum.TryParse(type.InnerText.Replace("_", ""), true, out value) ? value : GeoAddressType.Unknown;
				}).ToArray()
			}).ToArray();
		}
	}

	public partial class GeoResult
	{
		public GeoAddressComponent[] AddressComponents { get; internal set; }
	}
}
