using System;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// The server's acceptance of a RequestStartShift (101); its rejection is RejectStartShift (102).
	/// The number 103 is chosen: no file tells it.
	/// </summary>
	[Serializable]
	[DcsMessage(103, DcsMessageType.Command)]
	[XmlRoot("DCS_MESSAGE")]
	public class AcceptStartShiftMessage : DcsMessage, IXmlSerializable, IJsonSerializable
	{
		public string PlateNum { get; set; }

		public string OwnerId { get; set; }

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			if (StartRead(reader, true))
			{
				reader.Skip();
				return;
			}
			reader.ReadStartElement();
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				switch (reader.Name)
				{
					case "PLATE_NUM": PlateNum = reader.ReadElementContentAsString(); break;
					case "OWNER_ID": OwnerId = reader.ReadElementContentAsString(); break;
					default: reader.Skip(); break;
				}
			}
			reader.ReadEndElement();
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			StartWrite(writer);
			WriteXmlElement(writer, "PLATE_NUM", PlateNum);
			WriteXmlElement(writer, "OWNER_ID", OwnerId);
		}

		void IJsonSerializable.ReadJson(JsonReader reader)
		{
			bool onRoot;
			StartRead(reader, true, out onRoot);
			while (onRoot && reader.Read() && reader.TokenType == JsonToken.PropertyName)
			{
				switch ((string)reader.Value)
				{
					case "PLATE_NUM": PlateNum = reader.ReadAsString(); break;
					case "OWNER_ID": OwnerId = reader.ReadAsString(); break;
					default: reader.Skip(); break;
				}
			}
		}

		void IJsonSerializable.WriteJson(JsonWriter writer)
		{
			StartWrite(writer);
			writer.WritePropertyName("PLATE_NUM");
			writer.WriteValue(PlateNum);
			writer.WritePropertyName("OWNER_ID");
			writer.WriteValue(OwnerId);
		}
	}
}
