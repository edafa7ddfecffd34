using System;
using System.Xml;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.Model;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// A text the driver sends to the dispatcher (a new message or a reply), with the code of the
	/// predefined text it was chosen from. Its fields travel as attributes, as those of the other
	/// messages the device sends.
	/// </summary>
	[Serializable]
	[XmlRoot("DCS_MESSAGE")]
	[DcsMessage(5, DcsMessageType.Query)]
	public class MessageFromMobileMessage : DcsMessage, IXmlSerializable, IJsonSerializable
	{
		/// <summary>
		/// The driver's message this one carries; it is delivered once the back office took it.
		/// </summary>
		[NonSerialized]
		private DriverMessage m_driverMessage;

		public MessageFromMobileMessage()
		{
		}

		public MessageFromMobileMessage(DriverMessage driverMessage)
		{
			m_driverMessage = driverMessage;
			MessageText = driverMessage.Text;
			PredefinedCode = driverMessage.PredefinedCode;
			SendTime = driverMessage.Time;
			driverMessage.Status = DriverMessageStatus.PendingDelivery;
		}

		public string MessageText { get; set; }

		public string PredefinedCode { get; set; }

		public DateTime? SendTime { get; set; }

		public override void OnSendSucceed()
		{
			base.OnSendSucceed();
			if (m_driverMessage != null)
				m_driverMessage.Status = DriverMessageStatus.Delivered;
		}

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			StartRead(reader, false);
			MessageText = reader.ReadStringAttribute("MESSAGE_TEXT");
			PredefinedCode = reader.ReadStringAttribute("PREDEFINED_CODE");
			SendTime = reader.ReadDateTimeAttribute("SEND_TIME");
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			StartWrite(writer);
			writer.WriteAttribute("MESSAGE_TEXT", MessageText);
			writer.WriteAttribute("PREDEFINED_CODE", PredefinedCode);
			writer.WriteAttribute("SEND_TIME", SendTime);
		}

		void IJsonSerializable.ReadJson(JsonReader reader)
		{
			bool onRoot;
			StartRead(reader, false, out onRoot);
			while (onRoot && reader.Read() && reader.TokenType == JsonToken.PropertyName)
			{
				switch ((string)reader.Value)
				{
					case "MESSAGE_TEXT": MessageText = reader.ReadString(); break;
					case "PREDEFINED_CODE": PredefinedCode = reader.ReadString(); break;
					case "SEND_TIME": SendTime = reader.ReadNullableTime(); break;
					default: reader.Skip(); break;
				}
			}
		}

		void IJsonSerializable.WriteJson(JsonWriter writer)
		{
			StartWrite(writer);
			writer.WritePropertyName("MESSAGE_TEXT");
			writer.WriteValue(MessageText);
			writer.WritePropertyName("PREDEFINED_CODE");
			writer.WriteValue(PredefinedCode);
			writer.WritePropertyName("SEND_TIME");
			writer.WriteValue(SendTime.HasValue ? JsonExtensions.ToJsonString(SendTime.Value) : null);
		}
	}

	/// <summary>
	/// A text the back office sends to the driver: a message of the driver's conversation
	/// (MessageType.Normal) or a broadcast to every driver (MessageType.Broadcast), shown with its
	/// title. Its fields travel as child elements, as those of the other messages the back office
	/// sends.
	/// </summary>
	[Serializable]
	[XmlRoot("DCS_MESSAGE")]
	[DcsMessage(6, DcsMessageType.Command)]
	public class MessageToMobileMessage : DcsMessage, IXmlSerializable, IJsonSerializable
	{
		public string MessageText { get; set; }

		public MessageType? TextType { get; set; }

		public string Title { get; set; }

		public DateTime? SendTime { get; set; }

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			if (StartRead(reader, false))
			{
				reader.Skip();
				return;
			}
			reader.ReadStartElement();
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case "MESSAGE_TEXT": MessageText = reader.ReadElementContentAsString(); break;
					case "TEXT_TYPE": TextType = (MessageType?)reader.ReadNullableElementContentAsInt(); break;
					case "TITLE": Title = reader.ReadElementContentAsString(); break;
					case "SEND_TIME": SendTime = XmlConvert.ToDateTime(reader.ReadElementContentAsString(), XmlDateTimeSerializationMode.RoundtripKind); break;
					default: reader.Skip(); break;
				}
			}
			reader.ReadEndElement();
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			StartWrite(writer);
			WriteXmlElement(writer, "MESSAGE_TEXT", MessageText);
			WriteXmlElement(writer, "TEXT_TYPE", TextType);
			WriteXmlElement(writer, "TITLE", Title);
			if (SendTime.HasValue)
				WriteXmlElement(writer, "SEND_TIME", XmlConvert.ToString(SendTime.Value, XmlDateTimeSerializationMode.RoundtripKind));
		}

		void IJsonSerializable.ReadJson(JsonReader reader)
		{
			ReadJsonFields(reader);
		}

		void IJsonSerializable.WriteJson(JsonWriter writer)
		{
			StartWrite(writer);
			writer.WritePropertyName("MESSAGE_TEXT");
			writer.WriteValue(MessageText);
			writer.WritePropertyName("TEXT_TYPE");
			writer.WriteValue((int?)TextType);
			writer.WritePropertyName("TITLE");
			writer.WriteValue(Title);
			writer.WritePropertyName("SEND_TIME");
			writer.WriteValue(SendTime.HasValue ? JsonExtensions.ToJsonString(SendTime.Value) : null);
		}
	}
}
