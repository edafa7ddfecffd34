using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Newtonsoft.Json;

namespace WasteOnBoard.Tests.DataAccess
{
	/// <summary>
	/// Writes a DCS message as the transport does (inside DCS_MESSAGE, or inside one JSON object) and reads it back.
	/// </summary>
	static class DcsSerialization
	{
		public static string ToXml(IXmlSerializable message)
		{
			var text = new StringWriter();
			using (var writer = XmlWriter.Create(text))
			{
				writer.WriteStartElement("DCS_MESSAGE");
				message.WriteXml(writer);
				writer.WriteEndElement();
			}
			return text.ToString();
		}

		public static T FromXml<T>(string xml) where T : IXmlSerializable, new()
		{
			var copy = new T();
			using (var reader = XmlReader.Create(new StringReader(xml)))
			{
				reader.MoveToContent();
				copy.ReadXml(reader);
			}
			return copy;
		}

		public static string ToJson(IJsonSerializable message)
		{
			var text = new StringWriter();
			using (var writer = new JsonTextWriter(text))
			{
				writer.WriteStartObject();
				message.WriteJson(writer);
				writer.WriteEndObject();
			}
			return text.ToString();
		}

		public static T FromJson<T>(string json) where T : IJsonSerializable, new()
		{
			var copy = new T();
			using (var reader = new JsonTextReader(new StringReader(json)))
				copy.ReadJson(reader);
			return copy;
		}
	}
}
