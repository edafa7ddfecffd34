using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectMOM
{
	public class DataBlock
	{
		/// <summary>
		/// A block of message data with its identifier and a flag marking the final block.
		/// </summary>
		public DataBlock(byte[] data, int id, bool last)
		{
		}

		public DataBlock(byte[] data, int header)
		{
		}

		public byte[] Buffer { get; private set; }

		public int Id { get; private set; }

		public bool Last { get; private set; }
	}

	/// <summary>
	/// Device details whose values can be set by callers but not read back from outside.
	/// </summary>
	public class DeviceInformation
	{
		public DeviceInformation()
		{
		}

		public string OsVersion { set; private get; }

		public string DeviceModel { set; private get; }
	}
}

namespace Dalvaria.WasteOnBoard.DataAccess.DirectMOM.Transport
{
	/// <summary>
	/// Converts messages between XML elements and JSON through Newtonsoft.Json readers and writers.
	/// A DCS message travels over the MOM websocket as one flat JSON object: the header first, in its
	/// fixed order (DcsMessage.StartWrite), then each field under its XML name (attribute or element),
	/// an integer as a number, anything else as a string; a repeated element is an array, an element
	/// with attributes an object of them with its text under "#text".
	/// </summary>
	public static class MomMessage
	{
		static readonly HashSet<string> IgnoreList = new HashSet<string>(DcsMessage.HeaderNames);

		/// <summary>
		/// The message as its XML (IXmlSerializable) writes it, as JSON.
		/// </summary>
		public static string ToJson(DcsMessage message)
		{
			// written as text, as the conventional form carries it (a picture's bytes as base64)
			var text = new StringWriter(CultureInfo.InvariantCulture);
			using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				writer.WriteStartElement("DCS_MESSAGE");
				((System.Xml.Serialization.IXmlSerializable)message).WriteXml(writer);
				writer.WriteEndElement();
			}
			return ToJson(XElement.Parse(text.ToString()));
		}

		/// <summary>
		/// A DCS_MESSAGE element as JSON: the header attributes, then the other attributes and the
		/// child elements.
		/// </summary>
		public static string ToJson(XElement message)
		{
			var text = new StringWriter(CultureInfo.InvariantCulture);
			using (var writer = new Newtonsoft.Json.JsonTextWriter(text))
			{
				writer.WriteStartObject();
				foreach (var name in DcsMessage.HeaderNames)
				{
					writer.WritePropertyName(name);
					var header = new XElement(name, (string)message.Attribute(name));
					if (name == "MESSAGE_TYPE")
						WriteInt(writer, header);
					else
						WriteString(writer, header);
				}
				var fields = message.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => new XElement(a.Name.LocalName, a.Value))
					.Concat(message.Elements());
				foreach (var field in fields.Where(f => !IgnoreList.Contains(f.Name.LocalName)).GroupBy(f => f.Name.LocalName))
				{
					writer.WritePropertyName(field.Key);
					var repeated = field.Count() > 1;
					if (repeated)
						writer.WriteStartArray();
					foreach (var element in field)
						WriteField(writer, element);
					if (repeated)
						writer.WriteEndArray();
				}
				writer.WriteEndObject();
			}
			return text.ToString();
		}

		/// <summary>
		/// The name under which an element with attributes carries its text.
		/// </summary>
		private const string TextName = "#text";

		/// <summary>
		/// A field's value; an element with attributes or child elements is an object of them (a repeated
		/// child as an array, a child that is an object's member always an object), its text under TextName.
		/// </summary>
		private static void WriteField(Newtonsoft.Json.JsonWriter writer, XElement field, bool member = false)
		{
			if (!field.HasAttributes && !field.HasElements && !member)
			{
				int number;
				if (int.TryParse(field.Value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number) && number.ToString(CultureInfo.InvariantCulture) == field.Value)
					WriteInt(writer, field);
				else
					WriteString(writer, field);
				return;
			}
			writer.WriteStartObject();
			foreach (var attribute in field.Attributes())
			{
				writer.WritePropertyName(attribute.Name.LocalName);
				WriteString(writer, new XElement(attribute.Name.LocalName, attribute.Value));
			}
			foreach (var children in field.Elements().GroupBy(e => e.Name.LocalName))
			{
				var repeated = children.Count() > 1;
				writer.WritePropertyName(children.Key);
				if (repeated)
					writer.WriteStartArray();
				foreach (var child in children)
					WriteField(writer, child, !repeated);
				if (repeated)
					writer.WriteEndArray();
			}
			if (!field.HasElements)
			{
				writer.WritePropertyName(TextName);
				WriteString(writer, field);
			}
			writer.WriteEndObject();
		}

		private static void WriteInt(Newtonsoft.Json.JsonWriter writer, XElement element)
		{
			writer.WriteValue(element.IsEmpty ? (int?)null : int.Parse(element.Value, CultureInfo.InvariantCulture));
		}

		private static void WriteString(Newtonsoft.Json.JsonWriter writer, XElement element)
		{
			writer.WriteValue(element.IsEmpty ? null : element.Value);
		}

		/// <summary>
		/// Result of converting to XML, holding the acknowledgements gathered and the resulting XML
		/// text.
		/// </summary>
		public class XmlResult
		{
			public XmlResult(List<string> acks, string xml)
			{
				Acks = acks;
				Xml = xml;
			}

			/// <summary>
			/// The MESSAGE_ID of each message converted, to acknowledge.
			/// </summary>
			public List<string> Acks { get; private set; }

			public string Xml { get; private set; }
		}

		/// <summary>
		/// A text of one message object, or an array of them, as a DCS_MESSAGES document.
		/// </summary>
		public static XmlResult ToXml(string json)
		{
			var messages = new XElement("DCS_MESSAGES");
			var acks = new List<string>();
			using (var reader = new Newtonsoft.Json.JsonTextReader(new StringReader(json)))
			{
				reader.Read();
				var array = reader.TokenType == Newtonsoft.Json.JsonToken.StartArray;
				if (array)
					reader.Read();
				while (reader.TokenType == Newtonsoft.Json.JsonToken.StartObject)
				{
					var message = ReadMessage(reader);
					messages.Add(message);
					if (message.Attribute("MESSAGE_ID") != null)
						acks.Add((string)message.Attribute("MESSAGE_ID"));
					if (!array || !reader.Read())
						break;
				}
			}
			return new XmlResult(acks, messages.ToString(SaveOptions.DisableFormatting));
		}

		/// <summary>
		/// Reads one message object (the reader before it or on its start) as a DCS_MESSAGE element:
		/// the header as its attributes, every other field as a child element (an array as one such
		/// element each), as the messages the back office sends carry them. The reader is left on the
		/// object's end.
		/// </summary>
		public static XElement ReadMessage(Newtonsoft.Json.JsonReader reader)
		{
			var message = new XElement("DCS_MESSAGE");
			if (reader.TokenType == Newtonsoft.Json.JsonToken.None)
				reader.Read();
			Consume((Newtonsoft.Json.JsonTextReader)reader, Newtonsoft.Json.JsonToken.StartObject);
			while (reader.TokenType == Newtonsoft.Json.JsonToken.PropertyName)
			{
				var name = (string)reader.Value;
				Consume((Newtonsoft.Json.JsonTextReader)reader);
				ReadFields((Newtonsoft.Json.JsonTextReader)reader, message, name);
				Consume((Newtonsoft.Json.JsonTextReader)reader);
			}
			return message;
		}

		/// <summary>
		/// A field (the reader on its value), or each of an array of them, into the element.
		/// </summary>
		private static void ReadFields(Newtonsoft.Json.JsonTextReader reader, XElement element, string name)
		{
			if (reader.TokenType != Newtonsoft.Json.JsonToken.StartArray)
				ReadField(reader, element, name);
			else
				for (Consume(reader); reader.TokenType != Newtonsoft.Json.JsonToken.EndArray; Consume(reader))
					ReadField(reader, element, name);
		}

		/// <summary>
		/// One field (the reader on its value) into the message: a header value as its attribute,
		/// anything else as a child element; an object is an element with attributes (its plain
		/// values) and child elements (its objects and arrays).
		/// </summary>
		private static void ReadField(Newtonsoft.Json.JsonTextReader reader, XElement message, string name)
		{
			var field = new XElement(name);
			if (reader.TokenType == Newtonsoft.Json.JsonToken.StartObject)
				for (Consume(reader); reader.TokenType == Newtonsoft.Json.JsonToken.PropertyName; Consume(reader))
				{
					var partName = (string)reader.Value;
					var part = new XElement(name);
					Consume(reader);
					if (reader.TokenType == Newtonsoft.Json.JsonToken.StartObject || reader.TokenType == Newtonsoft.Json.JsonToken.StartArray)
					{
						ReadFields(reader, field, partName);
						continue;
					}
					ReadValue(reader, part, name);
					if (partName == TextName)
						field.Value = part.Value;
					else
						field.SetAttributeValue(partName, part.Value);
				}
			else
				ReadValue(reader, field, name);
			if (!field.IsEmpty && IgnoreList.Contains(name) && message.Name.LocalName == "DCS_MESSAGE")
				message.SetAttributeValue(name, field.Value);
			else if (!field.IsEmpty || field.HasAttributes)
				message.Add(field);
		}

		private static void ReadValue(Newtonsoft.Json.JsonTextReader reader, XElement field, string name)
		{
			switch (reader.TokenType)
			{
				case Newtonsoft.Json.JsonToken.Date: ReadDateTimeElmentForDcsMessage(reader, field, name); break;
				case Newtonsoft.Json.JsonToken.Integer: ReadIntElement(reader, field, name); break;
				case Newtonsoft.Json.JsonToken.Null: break;
				default: ReadStringElement(reader, field, name); break;
			}
		}

		private static void ReadDateTimeElmentForDcsMessage(Newtonsoft.Json.JsonTextReader reader, XElement elem, string name)
		{
			var value = reader.Value is DateTimeOffset ? ((DateTimeOffset)reader.Value).DateTime : (DateTime)reader.Value;
			AddElement(elem, name, XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind));
		}

		private static void ReadIntElement(Newtonsoft.Json.JsonTextReader reader, XElement elem, string name)
		{
			AddElement(elem, name, Convert.ToInt64(reader.Value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
		}

		private static void ReadStringElement(Newtonsoft.Json.JsonTextReader reader, XElement elem, string name)
		{
			AddElement(elem, name, Convert.ToString(reader.Value, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The value goes into the element of that name: the element itself, or a child of it.
		/// </summary>
		private static void AddElement(XElement elem, string name, string value)
		{
			if (elem.Name.LocalName == name)
				elem.Value = value;
			else
				elem.Add(new XElement(name, value));
		}

		/// <summary>
		/// Moves past the current token; at the end of the text it is an error.
		/// </summary>
		private static void Consume(Newtonsoft.Json.JsonTextReader reader)
		{
			if (!reader.Read())
				throw new Newtonsoft.Json.JsonSerializationException("Unexpected end of a MOM message at " + reader.Path);
		}

		private static void Consume(Newtonsoft.Json.JsonTextReader reader, Newtonsoft.Json.JsonToken tokenType)
		{
			if (reader.TokenType != tokenType)
				throw new Newtonsoft.Json.JsonSerializationException(tokenType + " expected in a MOM message at " + reader.Path);
			Consume(reader);
		}
	}
}
