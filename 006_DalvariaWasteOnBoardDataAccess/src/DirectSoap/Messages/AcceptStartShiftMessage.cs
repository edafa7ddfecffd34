using System;
using System.Collections.Generic;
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

		/// <summary>
		/// The reasons a job may not be done (REASON_NOT elements: the CODE attribute and the text),
		/// which the driver picks from when failing a job.
		/// </summary>
		public List<Model.Code> ReasonsNot { get; } = new List<Model.Code>();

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
					case "REASON_NOT":
						var code = reader.GetAttribute("CODE");
						ReasonsNot.Add(new Model.Code(code, reader.ReadElementContentAsString()));
						break;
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
			foreach (var reason in ReasonsNot)
			{
				writer.WriteStartElement("REASON_NOT");
				writer.WriteAttributeString("CODE", reason.Id);
				writer.WriteString(reason.Description);
				writer.WriteEndElement();
			}
		}

		void IJsonSerializable.ReadJson(JsonReader reader)
		{
			ReadJsonFields(reader);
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
