/*
 * Describes an activation record for a document, tagged as message 307 of the query kind, and
 * writes it either as a DCS_MESSAGE XML body or as a flat JSON object. WriteXml calls StartWrite
 * first and then puts all fields into one RecordSet element, while WriteJson writes the same eight
 * properties in the same order. Both read methods are empty, so reading this message from XML or
 * JSON leaves every property at its default, null.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	[Serializable, XmlRoot("DCS_MESSAGE"), DcsMessage(307, DcsMessageType.Query)]
	public class EbaActivateMessage : DcsMessage, ICoordinateMessage, IXmlSerializable, IJsonSerializable, IDcsMessage
	{
		public String DocumentId { get; set; }

		/// <summary>
		/// When this is null, no ACTIVATED element is sent at all, which is not the same as sending
		/// "0".
		/// </summary>
		public IntBoolean? Activated { get; set; }

		public int? RouteUniqueIdReference { get; set; }

		public int? OrderLineUniqueIdRef { get; set; }

		public int? OrderUniqueIdReference { get; set; }

		public String WasteFlowNumber { get; set; }

		public int? YCoord { get; set; }

		public int? XCoord { get; set; }

		#region IXmlSerializable Members

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
		}

		/// <summary>
		/// Only DOCUMENT_ID is always written; every other element is omitted when its value is
		/// null.
		/// </summary>
		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			// StartWrite runs before RecordSet is opened, so the record always follows whatever
			// StartWrite writes into the message.
			StartWrite(writer);
			writer.WriteStartElement("RecordSet");
			// A null DocumentId still produces this element, with no content.
			writer.WriteElementString("DOCUMENT_ID", DocumentId);

			if (Activated != null)
			{
				// Any IntBoolean value other than False is sent as "1".
				writer.WriteElementString("ACTIVATED", Activated.Value == IntBoolean.False ? "0" : "1");
			}

			if (RouteUniqueIdReference != null)
			{
				// Invariant formatting gives the same digits and sign whatever the device culture,
				// e.g. -42 stays "-42".
				writer.WriteElementString("SESSIONROUTE_REF", RouteUniqueIdReference.Value.ToString(CultureInfo.InvariantCulture));
			}

			if (OrderLineUniqueIdRef != null)
			{
				writer.WriteElementString("ORDERLINE_REF", OrderLineUniqueIdRef.Value.ToString(CultureInfo.InvariantCulture));
			}

			if (OrderUniqueIdReference != null)
			{
				writer.WriteElementString("ORDER_REF", OrderUniqueIdReference.Value.ToString(CultureInfo.InvariantCulture));
			}

			// WasteFlowNumber is written unformatted; an empty string still yields an element, and
			// only null leaves it out.
			if (WasteFlowNumber != null)
			{
				writer.WriteElementString("WASTEFLOW_NUMBER", WasteFlowNumber);
			}

			// Y is written before X, the reverse of the other coordinate messages.
			if (YCoord != null)
			{
				writer.WriteElementString("Y", YCoord.Value.ToString(CultureInfo.InvariantCulture));
			}

			if (XCoord != null)
			{
				writer.WriteElementString("X", XCoord.Value.ToString(CultureInfo.InvariantCulture));
			}

			writer.WriteEndElement();
		}

		#endregion

		#region IJsonSerializable Members

		void IJsonSerializable.ReadJson(JsonReader reader)
		{
		}

		/// <summary>
		/// Unlike the XML form, every property is written here, with nulls as JSON null.
		/// </summary>
		void IJsonSerializable.WriteJson(JsonWriter writer)
		{
			// JSON uses the C# property names, not the XML element names, e.g.
			// RouteUniqueIdReference rather than SESSIONROUTE_REF.
			writer.WriteStartObject();
			writer.WritePropertyName("DocumentId");
			writer.WriteValue(DocumentId);
			writer.WritePropertyName("Activated");
			writer.WriteValue(Activated);
			writer.WritePropertyName("RouteUniqueIdReference");
			writer.WriteValue(RouteUniqueIdReference);
			writer.WritePropertyName("OrderLineUniqueIdRef");
			writer.WriteValue(OrderLineUniqueIdRef);
			writer.WritePropertyName("OrderUniqueIdReference");
			writer.WriteValue(OrderUniqueIdReference);
			writer.WritePropertyName("WasteFlowNumber");
			writer.WriteValue(WasteFlowNumber);
			writer.WritePropertyName("YCoord");
			writer.WriteValue(YCoord);
			writer.WritePropertyName("XCoord");
			writer.WriteValue(XCoord);
			writer.WriteEndObject();
		}

		#endregion
	}
}
