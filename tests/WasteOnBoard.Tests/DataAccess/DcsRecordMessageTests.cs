/*
 * Writes two record-style DCS messages with DcsSerialization and checks their exact text. A start
 * break record is packed into one fixed-width string and read back field by field. A container
 * exchange is written as a RecordSet whose content depends on whether a container is put on or
 * taken off.
 */
using System;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Xunit;

namespace WasteOnBoard.Tests.DataAccess
{
	public class DcsRecordMessageTests
	{
		[Fact]
		public void StartBreakRecordIsWrittenFixedWidthAndReadBack()
		{
			var message = new StartBreakCodriverAtNightMessage
			{
				MessageId = "m-2", XCoord = 1234, YCoord = 56789, OdoMeter = 98765, DriverSequence = 2, Shift = "N1",
				RouteUniqueIdReference = 4711, ShiftSequence = 3, CostDept = "K12",
				StartTime = new DateTime(2024, 11, 3, 22, 15, 0), DriverName = "Müller"
			};
			// The record is one fixed-width string, with numbers zero-padded and text filled out
			// with spaces. The unset order reference reads back as null.
			var text = DcsSerialization.ToXml(message);
			Assert.Contains("NUMBER=\"193\" COUNT=\"15\"", text);
			Assert.Contains(">012345678900000098765" + "02N1    00000004711           003      K12031124", text);

			var copy = DcsSerialization.FromXml<StartBreakCodriverAtNightMessage>(text);
			Assert.Equal("m-2", copy.MessageId);
			Assert.Equal(1234, copy.XCoord);
			Assert.Equal(56789, copy.YCoord);
			Assert.Equal(98765, copy.OdoMeter);
			Assert.Equal(2, copy.DriverSequence);
			Assert.Equal("N1", copy.Shift);
			Assert.Equal(4711, copy.RouteUniqueIdReference);
			Assert.Null(copy.OrderUniqueIdReference);
			Assert.Equal(3, copy.ShiftSequence);
			Assert.Equal("K12", copy.CostDept);
			Assert.Equal(new DateTime(2024, 11, 3, 22, 15, 0), copy.StartTime);
			// The umlaut does not survive the record: the name comes back with a plain u.
			Assert.Equal("Muller", copy.DriverName);
		}

		[Fact]
		public void ContainerPutOnIsWrittenInFormat2()
		{
			var message = new ContainerExchangeMessage
			{
				ContainerOn = "c-12ab", RouteUniqueIdReference = 77, Time = new DateTime(2024, 3, 5, 14, 7, 9, 456), XCoord = 51000
			};
			var text = DcsSerialization.ToXml(message);
			// A container put on is written in upper case with ON and an odometer of 0. Its date
			// keeps two digits of the second's fraction, so 456 ms becomes .45.
			Assert.Contains("<RecordSet><ON_OFF>ON</ON_OFF><CONTAINER_NO>C-12AB</CONTAINER_NO><ODO>0</ODO><SESSIONROUTE_REF>77</SESSIONROUTE_REF>"
				+ "<RECORDDATE>05-03-2024 14:07:09.45</RECORDDATE><GPS_END_X>51000</GPS_END_X><GPS_END_Y>0</GPS_END_Y></RecordSet>", text);

			message.ContainerOn = null;
			message.ContainerOff = "c-12ab";
			text = DcsSerialization.ToXml(message);
			// A container taken off keeps its case, and the route reference follows it directly,
			// with no ODO element.
			Assert.Contains("<ON_OFF>OFF</ON_OFF><CONTAINER_NO>c-12ab</CONTAINER_NO><SESSIONROUTE_REF>77</SESSIONROUTE_REF>", text);
		}
	}
}
