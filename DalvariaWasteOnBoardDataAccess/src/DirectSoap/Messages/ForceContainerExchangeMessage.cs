/*
 * Writes a container exchange the same way ContainerExchangeMessage does, and also reads the back
 * office's reply. ReadXml takes only the first RecordSet below the element and fills the
 * container, reject reason and order references from it; the other fields keep their values.
 * WriteXml copies each value into a local, lets EncodeFormat2 rewrite them by ref for an ON
 * exchange, then writes one RecordSet. JSON reading is left to ReadJsonFields.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	[Serializable, XmlRoot("DCS_MESSAGE"), DcsMessage(56, DcsMessageType.Command)]
	public class ForceContainerExchangeMessage : DcsMessage, IStartEndMessage, IXmlSerializable, IJsonSerializable, ICoordinateMessage, IDcsMessage
	{
		public String ContainerOff { get; set; }

		public String ContainerOn { get; set; }

		public int? OdoMeter { get; set; }

		public int? RejectReason { get; set; }

		public DateTime? Time { get; set; }

		public int? XCoord { get; set; }

		public int? YCoord { get; set; }

		public int? OrderUniqueIdReference { get; set; }

		public int? RouteUniqueIdReference { get; set; }

		public int? OrderLineUniqueIdRef { get; set; }

		#region IXmlSerializable Members

		/// <summary>
		/// The back office's answer to a container exchange: the container (ON or OFF) and, when it
		/// refuses it, the reject reason, in the RecordSet the device writes.
		/// </summary>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			// When StartRead returns true, the whole element is skipped and no property changes.
			if (StartRead(reader, true))
			{
				reader.Skip();
				return;
			}
			// Loading the subtree reads the element through its end. Only the first RecordSet
			// counts, and without one the message stays as it was.
			var record = System.Xml.Linq.XElement.Load(reader.ReadSubtree()).Descendants("RecordSet").FirstOrDefault();
			if (record == null)
				return;
			var container = (string)record.Element("CONTAINER_NO");
			// Only the exact text ON sets ContainerOn; any other value, or no ON_OFF at all, files
			// the number under ContainerOff.
			if ((string)record.Element("ON_OFF") == "ON")
				ContainerOn = container;
			else
				ContainerOff = container;
			// The int? casts give null for a missing element but throw FormatException for text
			// that is not an integer, so one bad reference stops the read after the container is
			// already set.
			RejectReason = (int?)record.Element("REJECT_REASON");
			OrderUniqueIdReference = (int?)record.Element("ORDER_REF");
			OrderLineUniqueIdRef = (int?)record.Element("ORDERLINE_REF");
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			StartWrite(writer);
			int? odoMeter = OdoMeter;
			int? routeUniqueIdReference = RouteUniqueIdReference;
			int? orderUniqueIdReference = OrderUniqueIdReference;

			DateTime? dateTime = Time;
			String recordDateTimeString = dateTime.HasValue ? dateTime.Value.ToString("dd-MM-yyyy HH:mm:ss.ff") : null;

			String mode = ContainerOn != null ? "ON" : "OFF";
			String containerNum = ContainerOn ?? ContainerOff;

			int? rejectReason = RejectReason;
			int? xCoord = XCoord;
			int? yCoord = YCoord;

			// Only an ON exchange goes through EncodeFormat2; everything below writes the locals,
			// so its changes replace the property values.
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

			// A null value drops its element; ON_OFF, CONTAINER_NO and RECORDDATE are always
			// written.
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

			// Taken from the property, out of EncodeFormat2's reach.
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
			ReadJsonFields(reader);
		}

		void IJsonSerializable.WriteJson(JsonWriter writer)
		{
			// Every property except Time and OrderLineUniqueIdRef is written, null or not; Time
			// appears only when set, as invariant-culture text.
			writer.WriteStartObject();
			writer.WritePropertyName("ContainerOff");
			writer.WriteValue(ContainerOff);
			writer.WritePropertyName("ContainerOn");
			writer.WriteValue(ContainerOn);
			writer.WritePropertyName("OdoMeter");
			writer.WriteValue(OdoMeter);
			writer.WritePropertyName("RejectReason");
			writer.WriteValue(RejectReason);
			if (Time.HasValue)
			{
				writer.WritePropertyName("Time");
				writer.WriteValue(Time.Value.ToString(CultureInfo.InvariantCulture));
			}
			writer.WritePropertyName("XCoord");
			writer.WriteValue(XCoord);
			writer.WritePropertyName("YCoord");
			writer.WriteValue(YCoord);
			writer.WritePropertyName("OrderUniqueIdReference");
			writer.WriteValue(OrderUniqueIdReference);
			writer.WritePropertyName("RouteUniqueIdReference");
			writer.WriteValue(RouteUniqueIdReference);
			writer.WriteEndObject();
		}

		#endregion
	}
}
