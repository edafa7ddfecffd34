/*
 * Turns a container exchange into the DCS_MESSAGE form: WriteXml writes one RecordSet of named
 * elements after StartWrite, and WriteJson writes the properties as one flat object. Both readers
 * leave the instance untouched, so this message only goes out. Whichever of ContainerOn and
 * ContainerOff is set decides the mode. Every value is first copied into a local, so EncodeFormat2
 * can rewrite the set by ref before any element is written.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	[Serializable, XmlRoot("DCS_MESSAGE"), DcsMessage(55, DcsMessageType.Query)]
	public class ContainerExchangeMessage : DcsMessage, IStartEndMessage, IXmlSerializable, IJsonSerializable, ICoordinateMessage, IDcsMessage
	{
		public int? OdoMeter { get; set; }

		public int? RouteUniqueIdReference { get; set; }

		public int? OrderUniqueIdReference { get; set; }

		public DateTime? Time { get; set; }

		public string ContainerOn { get; set; }

		public string ContainerOff { get; set; }

		public int? RejectReason { get; set; }

		public int? XCoord { get; set; }

		public int? YCoord { get; set; }

		public int? OrderLineUniqueIdRef { get; set; }

		#region IXmlSerializable Members

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			StartWrite(writer);
			int? odoMeter = OdoMeter;
			int? routeUniqueIdReference = RouteUniqueIdReference;
			int? orderUniqueIdReference = OrderUniqueIdReference;

			DateTime? dateTime = Time;
			// A custom format, so 14:07:09.127 becomes 14:07:09.12: ff keeps hundredths by
			// cutting, not rounding, and the colons follow the current culture's time separator.
			String recordDateTimeString = dateTime.HasValue ? dateTime.Value.ToString("dd-MM-yyyy HH:mm:ss.ff") : null;

			// ContainerOn wins when both are set; with neither set, the mode is OFF and the
			// container number is null.
			String mode = ContainerOn != null ? "ON" : "OFF";
			String containerNum = ContainerOn ?? ContainerOff;

			int? rejectReason = RejectReason;
			int? xCoord = XCoord;
			int? yCoord = YCoord;

			// Only an ON exchange goes through EncodeFormat2. From here on only the locals are
			// written, so anything it changes replaces the property values in the output.
			if (ContainerOn != null)
			{
				EncodeFormat2(
					ref odoMeter,
					ref routeUniqueIdReference,
					ref orderUniqueIdReference,
					ref recordDateTimeString,
					ref mode,
					ref containerNum,
					ref rejectReason,
					ref xCoord,
					ref yCoord);
			}

			writer.WriteStartElement("RecordSet");
			writer.WriteElementString("ON_OFF", mode);
			writer.WriteElementString("CONTAINER_NO", containerNum);

			if (rejectReason != null)
			{
				writer.WriteElementString("REJECT_REASON", rejectReason.Value.ToString(CultureInfo.InvariantCulture));
			}

			// An optional element is left out when its value is null; only ON_OFF, CONTAINER_NO
			// and RECORDDATE are always written.
			if (odoMeter.HasValue)
			{
				writer.WriteStartElement("ODO");
				writer.WriteValue(odoMeter.Value);
				writer.WriteEndElement();
			}

			if (routeUniqueIdReference.HasValue)
			{
				writer.WriteStartElement("SESSIONROUTE_REF");
				writer.WriteValue(routeUniqueIdReference.Value);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("RECORDDATE");
			writer.WriteValue(recordDateTimeString);
			writer.WriteEndElement();

			if (xCoord.HasValue)
			{
				writer.WriteElementString("GPS_END_X", xCoord.Value.ToString(CultureInfo.InvariantCulture));
			}

			if (yCoord.HasValue)
			{
				writer.WriteElementString("GPS_END_Y", yCoord.Value.ToString(CultureInfo.InvariantCulture));
			}

			if (orderUniqueIdReference != null)
			{
				writer.WriteElementString("ORDER_REF", orderUniqueIdReference.Value.ToString(CultureInfo.InvariantCulture));
			}

			// Read straight from the property, so EncodeFormat2 has no say over ORDERLINE_REF.
			if (OrderLineUniqueIdRef != null)
			{
				writer.WriteElementString("ORDERLINE_REF", OrderLineUniqueIdRef.Value.ToString(CultureInfo.InvariantCulture));
			}

			writer.WriteEndElement();
		}

		#endregion

		#region IJsonSerializable Members

		void IJsonSerializable.ReadJson(JsonReader reader)
		{
		}

		void IJsonSerializable.WriteJson(JsonWriter writer)
		{
			writer.WriteStartObject();
			writer.WritePropertyName("OdoMeter");
			writer.WriteValue(OdoMeter);
			writer.WritePropertyName("RouteUniqueIdReference");
			writer.WriteValue(RouteUniqueIdReference);
			writer.WritePropertyName("OrderUniqueIdReference");
			writer.WriteValue(OrderUniqueIdReference);
			// Time is left out of the JSON when null, while the other nullable values are written
			// as JSON null; the invariant culture keeps its text the same whatever the device
			// settings are.
			if (Time.HasValue)
			{
				writer.WritePropertyName("Time");
				writer.WriteValue(Time.Value.ToString(CultureInfo.InvariantCulture));
			}
			writer.WritePropertyName("ContainerOn");
			writer.WriteValue(ContainerOn);
			writer.WritePropertyName("ContainerOff");
			writer.WriteValue(ContainerOff);
			writer.WritePropertyName("RejectReason");
			writer.WriteValue(RejectReason);
			writer.WritePropertyName("XCoord");
			writer.WriteValue(XCoord);
			writer.WritePropertyName("YCoord");
			writer.WriteValue(YCoord);
			writer.WriteEndObject();
		}

		#endregion
	}
}
