/*
 * Round-trips one OrderMessage through the XML and the JSON writing of the DCS transport, using
 * DcsSerialization. The copy is compared field by field with AssertSame. Each test also checks one
 * detail of the written text: the XML escaping of the customer name, and the JSON key of the truck
 * schedule reference.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Newtonsoft.Json;
using Xunit;

namespace WasteOnBoard.Tests.DataAccess
{
	public class DcsMessageTests
	{
		static OrderMessage NewOrder()
		{
			return new OrderMessage
			{
				MessageId = "m-1", MobileId = "truck-7", Priority = 2,
				SequenceNumber = 3, RouteUniqueIdReference = 1234, CustomerName = "Bakery & Sons",
				MenuIconOption = MenuIconOption.DisplayIcon, StartTime = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc),
				XCoord = 51000, TruckScheduleUniqueIdReference = "TS-9"
			};
		}

		/// <summary>
		/// NewOrder never sets MessageType, so the asserted 8 is the type the message reports of
		/// itself. EndTime is never set either, so it must come back null rather than as a default
		/// date.
		/// </summary>
		static void AssertSame(OrderMessage expected, OrderMessage actual)
		{
			Assert.Equal(8, actual.MessageType);
			Assert.Equal(expected.MessageId, actual.MessageId);
			Assert.Equal(expected.MobileId, actual.MobileId);
			Assert.Equal(expected.Priority, actual.Priority);
			Assert.Equal(expected.SequenceNumber, actual.SequenceNumber);
			Assert.Equal(expected.RouteUniqueIdReference, actual.RouteUniqueIdReference);
			Assert.Equal(expected.CustomerName, actual.CustomerName);
			Assert.Equal(expected.MenuIconOption, actual.MenuIconOption);
			Assert.Equal(expected.StartTime, actual.StartTime);
			Assert.Equal(expected.XCoord, actual.XCoord);
			Assert.Equal(expected.TruckScheduleUniqueIdReference, actual.TruckScheduleUniqueIdReference);
			Assert.Null(actual.EndTime);
		}

		[Fact]
		public void OrderMessageRoundTripsThroughXml()
		{
			var order = NewOrder();
			var text = DcsSerialization.ToXml(order);
			// The ampersand in the customer name is escaped in the attribute and must come back
			// unescaped in the copy.
			Assert.Contains("CUSTOMER_NAME=\"Bakery &amp; Sons\"", text);

			var copy = DcsSerialization.FromXml<OrderMessage>(text);
			AssertSame(order, copy);
		}

		[Fact]
		public void OrderMessageRoundTripsThroughJson()
		{
			var order = NewOrder();
			var text = DcsSerialization.ToJson(order);
			// The JSON keys are the upper-case DCS field names, the same style as the XML
			// attributes.
			Assert.Contains("\"TRUCK_SCHEDULE_UNIQUEID_REFERENCE\":\"TS-9\"", text);

			var copy = DcsSerialization.FromJson<OrderMessage>(text);
			AssertSame(order, copy);
		}
	}
}
