using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// Reads and writes DCS message fields as attributes of the message element. An absent or
	/// empty attribute reads as null; a null value writes no attribute.
	/// </summary>
	internal static class XmlExtensions
	{
		public static string ReadStringAttribute(this XmlReader reader, string name)
		{
			var value = reader.GetAttribute(name);
			return string.IsNullOrEmpty(value) ? null : value;
		}

		public static int? ReadNullableIntAttribute(this XmlReader reader, string name)
		{
			var value = reader.ReadStringAttribute(name);
			return value == null ? (int?)null : XmlConvert.ToInt32(value);
		}

		public static int? ReadIntAttribute(this XmlReader reader, string name)
		{
			return reader.ReadNullableIntAttribute(name);
		}

		public static decimal? ReadNullableDecimalAttribute(this XmlReader reader, string name)
		{
			var value = reader.ReadStringAttribute(name);
			return value == null ? (decimal?)null : XmlConvert.ToDecimal(value);
		}

		public static DateTime? ReadDateTimeAttribute(this XmlReader reader, string name)
		{
			var value = reader.ReadStringAttribute(name);
			return value == null ? (DateTime?)null : XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind);
		}

		/// <summary>
		/// Takes the enum member by name or by number; a value the enum does not define fails here.
		/// </summary>
		public static T? ReadNullableEnum<T>(this XmlReader reader, string name) where T : struct
		{
			var value = reader.ReadStringAttribute(name);
			return value == null ? (T?)null : JsonExtensions.ParseEnum<T>(value);
		}

		/// <summary>
		/// Ends a message written as attributes: the start tag StartWrite began is written out; the
		/// element itself is closed by whoever opened it.
		/// </summary>
		public static void WriteFooter(this XmlWriter writer)
		{
			writer.Flush();
		}

		public static void WriteAttribute(this XmlWriter writer, string name, string value)
		{
			if (value != null)
				writer.WriteAttributeString(name, value);
		}

		public static void WriteAttribute(this XmlWriter writer, string name, int? value)
		{
			if (value != null)
				writer.WriteAttributeString(name, XmlConvert.ToString(value.Value));
		}

		public static void WriteAttribute(this XmlWriter writer, string name, decimal? value)
		{
			if (value != null)
				writer.WriteAttributeString(name, XmlConvert.ToString(value.Value));
		}

		public static void WriteAttribute(this XmlWriter writer, string name, DateTime? value)
		{
			if (value != null)
				writer.WriteAttributeString(name, XmlConvert.ToString(value.Value, XmlDateTimeSerializationMode.RoundtripKind));
		}

		public static void WriteAttribute<T>(this XmlWriter writer, string name, T? value) where T : struct, IConvertible
		{
			if (value != null)
				writer.WriteAttributeString(name, value.Value.ToInt32(CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Reads the content of the element the reader is on and steps past it; an empty element
		/// reads as null.
		/// </summary>
		public static int? ReadNullableElementContentAsInt(this XmlReader reader)
		{
			var value = reader.ReadElementContentAsString();
			return value.Length == 0 ? (int?)null : XmlConvert.ToInt32(value);
		}

		public static decimal? ReadNullableElementContentAsDecimal(this XmlReader reader)
		{
			var value = reader.ReadElementContentAsString();
			return value.Length == 0 ? (decimal?)null : XmlConvert.ToDecimal(value);
		}

		/// <summary>
		/// Reads a true/false element into a two-valued enum (false is its first member, true its
		/// second) and sets the field with it; an empty element gives null.
		/// </summary>
		public static T? ReadBoolean<T>(this XmlReader reader, ref T? field) where T : struct
		{
			var value = reader.ReadElementContentAsString();
			field = value.Length == 0 ? (T?)null : (T)Enum.ToObject(typeof(T), XmlConvert.ToBoolean(value) ? 1 : 0);
			return field;
		}

		/// <summary>
		/// Writes a two-valued enum as a true/false element, the way ReadBoolean reads it back; a
		/// null value writes nothing.
		/// </summary>
		public static void WriteNullableBooleanElement<T>(this XmlWriter writer, string element, T? value) where T : struct, IConvertible
		{
			if (value != null)
				writer.WriteElementString(element, XmlConvert.ToString(value.Value.ToInt32(CultureInfo.InvariantCulture) != 0));
		}
	}

	/// <summary>
	/// Reads the value after a property name of a flat DCS message object.
	/// </summary>
	internal static class JsonExtensions
	{
		private const string TimeFormat = "yyyy-MM-dd'T'HH:mm:ss.FFFFFFFK";

		public static string ToJsonString(DateTime time)
		{
			return time.ToString(TimeFormat, CultureInfo.InvariantCulture);
		}

		public static int? ReadNullableInt(this JsonReader reader)
		{
			return reader.ReadAsInt32();
		}

		public static string ReadString(this JsonReader reader)
		{
			return reader.ReadAsString();
		}

		public static DateTime? ReadNullableTime(this JsonReader reader)
		{
			if (!reader.Read() || reader.TokenType == JsonToken.Null)
				return null;
			if (reader.Value is DateTime)
				return (DateTime)reader.Value;
			if (reader.Value is DateTimeOffset)
				return ((DateTimeOffset)reader.Value).DateTime;
			return DateTime.Parse(Convert.ToString(reader.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}

		public static T? ReadNullableEnum<T>(this JsonReader reader) where T : struct
		{
			var value = reader.ReadAsString();
			return value == null ? (T?)null : ParseEnum<T>(value);
		}

		/// <summary>
		/// The index of a property name in a message's name table; an unknown name gives the default.
		/// </summary>
		public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> table, TKey key, TValue defaultValue)
		{
			TValue value;
			return table.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Converts the property value and sets the field with it, as WriteJson wrote it.
		/// </summary>
		public static T ToObject<T>(this JToken token, ref T field)
		{
			field = token.ToObject<T>();
			return field;
		}

		/// <summary>
		/// Writes an enum field as its number, or null.
		/// </summary>
		public static void WriteJson<T>(this T? value, JsonWriter writer) where T : struct, IConvertible
		{
			if (value == null)
				writer.WriteNull();
			else
				writer.WriteValue(value.Value.ToInt32(CultureInfo.InvariantCulture));
		}

		internal static T ParseEnum<T>(string value) where T : struct
		{
			var result = (T)Enum.Parse(typeof(T), value, true);
			if (!Enum.IsDefined(typeof(T), result))
				throw new FormatException(value + " is no " + typeof(T).Name);
			return result;
		}
	}
}
