using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Artem.Google.Net;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class GeocoderAddressTests
	{
		const string Answer = @"<GeocodeResponse><status>OK</status><result>
<formatted_address>3/12 High St, Springfield VIC 3000</formatted_address>
<address_component><long_name>3</long_name><short_name>3</short_name><type>subpremise</type></address_component>
<address_component><long_name>12</long_name><short_name>12</short_name><type>street_number</type></address_component>
<address_component><long_name>High Street</long_name><short_name>High St</short_name><type>route</type></address_component>
<address_component><long_name>Springfield</long_name><short_name>Springfield</short_name><type>locality</type><type>political</type></address_component>
<address_component><long_name>Victoria</long_name><short_name>VIC</short_name><type>administrative_area_level_1</type><type>political</type></address_component>
<address_component><long_name>3000</long_name><short_name>3000</short_name><type>postal_code</type></address_component>
<geometry><location><lat>-37.81</lat><lng>144.96</lng></location></geometry></result></GeocodeResponse>";

		[Fact]
		public void AGeocodedAddressIsSplitIntoStreetSuburbStateAndZip()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			var listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			Task.Run(() =>
			{
				var ctx = listener.GetContext();
				var body = System.Text.Encoding.UTF8.GetBytes(Answer);
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			});
			var serviceUrl = GeoClient.ServiceUrl;
			try
			{
				GeoClient.ServiceUrl = url;
				var response = new GeoClient().GetGeoResponse(new ForwardGeoRequest("12 High St Springfield", null, null));

				string street, suburb, state, zip;
				GeocoderView.GetAddressComponents(response.Results[0], out street, out suburb, out state, out zip);

				Assert.Equal("12/3 High Street", street);
				Assert.Equal("Springfield", suburb);
				Assert.Equal("VIC", state);
				Assert.Equal("3000", zip);
			}
			finally
			{
				GeoClient.ServiceUrl = serviceUrl;
				listener.Close();
			}
		}
	}
}
