/*
 * Round-trips one NavigationMessage through DcsSerialization's XML and its JSON form and checks
 * that the fields come back. NewNavigation sets a handful of fields and leaves YCoord unset, and
 * AssertSame compares the copy field by field. The two forms write the Started flag differently:
 * XML writes true and JSON writes 1.
 */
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

		/// <summary>
		/// Checks only the fields NewNavigation sets. YCoord is never set, so it must still be null
		/// after the round trip.
		/// </summary>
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
			var text = DcsSerialization.ToXml(message);
			// Started.FromDialog is written to XML as the element DRIVE_STARTED with the value
			// true.
			Assert.Contains("<DRIVE_STARTED>true</DRIVE_STARTED>", text);

			var copy = DcsSerialization.FromXml<NavigationMessage>(text);
			AssertSame(message, copy);
		}

		[Fact]
		public void NavigationMessageRoundTripsThroughJson()
		{
			var message = NewNavigation();
			var text = DcsSerialization.ToJson(message);
			// In JSON the same flag is written as the number 1, not as a boolean.
			Assert.Contains("\"DRIVE_STARTED\":1", text);

			var copy = DcsSerialization.FromJson<NavigationMessage>(text);
			AssertSame(message, copy);
		}
	}
}
