using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Newtonsoft.Json;
using Xunit;

namespace WasteOnBoard.Tests.DataAccess
{
	public class NavigationMessageTests
	{
		static NavigationMessage NewNavigation()
		{
			return new NavigationMessage
			{
				XCoord = 51000, OdoMeter = 120345, Shift = "A", RouteUniqueIdReference = 77,
				DestinationLat = 5200123, DestinationCity = "Zwolle", Started = Started.FromDialog
			};
		}

		static void AssertSame(NavigationMessage expected, NavigationMessage actual)
		{
			Assert.Equal(expected.XCoord, actual.XCoord);
			Assert.Null(actual.YCoord);
			Assert.Equal(expected.OdoMeter, actual.OdoMeter);
			Assert.Equal(expected.Shift, actual.Shift);
			Assert.Equal(expected.RouteUniqueIdReference, actual.RouteUniqueIdReference);
			Assert.Equal(expected.DestinationLat, actual.DestinationLat);
			Assert.Equal(expected.DestinationCity, actual.DestinationCity);
			Assert.Equal(Started.FromDialog, actual.Started);
		}

		[Fact]
		public void NavigationMessageRoundTripsThroughXml()
		{
			var message = NewNavigation();
			var text = new StringWriter();
			using (var writer = XmlWriter.Create(text))
			{
				writer.WriteStartElement("DCS_MESSAGE");
				((IXmlSerializable)message).WriteXml(writer);
				writer.WriteEndElement();
			}
			Assert.Contains("<DRIVE_STARTED>true</DRIVE_STARTED>", text.ToString());

			var copy = new NavigationMessage();
			using (var reader = XmlReader.Create(new StringReader(text.ToString())))
			{
				reader.MoveToContent();
				((IXmlSerializable)copy).ReadXml(reader);
			}
			AssertSame(message, copy);
		}

		[Fact]
		public void NavigationMessageRoundTripsThroughJson()
		{
			var message = NewNavigation();
			var text = new StringWriter();
			using (var writer = new JsonTextWriter(text))
			{
				writer.WriteStartObject();
				((IJsonSerializable)message).WriteJson(writer);
				writer.WriteEndObject();
			}
			Assert.Contains("\"DRIVE_STARTED\":1", text.ToString());

			var copy = new NavigationMessage();
			using (var reader = new JsonTextReader(new StringReader(text.ToString())))
				((IJsonSerializable)copy).ReadJson(reader);
			AssertSame(message, copy);
		}
	}
}
