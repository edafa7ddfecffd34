using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// The DCS1.5 fixed-width records (the StartBreak messages) and the container record's format 2.
	/// A record travels as one element named by its root tag: NUMBER is the message number, COUNT
	/// the header count, FIELDS the start and width of each field ("0,5 5,5 10,11 ..."), and the
	/// text the fields, each padded to its width.
	/// </summary>
	public abstract partial class DcsMessage
	{
		/// <summary>
		/// Day, month, year (two digits), hour and minute, as the record's date fields join them.
		/// </summary>
		private const string RecordTimeFormat = "ddMMyyHHmm";

		/// <summary>
		/// How many coordinates SCoordinate has taken since Initialize: the first is X, the next Y.
		/// </summary>
		[NonSerialized]
		private int m_coordinatesRead;

		#region Fixed-width record

		/// <summary>
		/// Where a field of a DCS1.5 record starts and how wide it is. With LeftPad the value is
		/// right-aligned and padded with that character, else left-aligned and padded with spaces.
		/// A null value fills a nullable field with spaces, any other field with its pad.
		/// </summary>
		protected sealed class MemberInformation
		{
			public MemberInformation(int offset)
			{
				Offset = offset;
			}

			public int Offset { get; private set; }
			public int Length { get; set; }
			public char? LeftPad { get; set; }
			public bool IsNullable { get; set; }

			internal string Format(string value)
			{
				if (value == null)
					return new string(IsNullable || LeftPad == null ? ' ' : LeftPad.Value, Length);
				if (value.Length > Length)
					value = value.Substring(0, Length);
				return LeftPad != null ? value.PadLeft(Length, LeftPad.Value) : value.PadRight(Length);
			}
		}

		/// <summary>
		/// Makes ready for reading a record: the next SCoordinate is the X coordinate again.
		/// </summary>
		protected void Initialize()
		{
			m_coordinatesRead = 0;
			GetAsciiCharacters();
		}

		/// <summary>
		/// Writes the record: each field starts at its offset, or right after the field before it
		/// when that one reaches further; the starts written are those FIELDS gives the reader.
		/// With writeHeader the message header goes first, on the DCS_MESSAGE element.
		/// </summary>
		protected void WriteXml(XmlWriter writer, int number, int headerCount, MemberInformation[] memberInfo, string[] fieldValues, string rootTag, bool writeHeader)
		{
			if (writeHeader)
				StartWrite(writer);
			var record = new StringBuilder();
			var fields = new StringBuilder();
			for (int i = 0; i < memberInfo.Length; i++)
			{
				if (record.Length < memberInfo[i].Offset)
					record.Append(' ', memberInfo[i].Offset - record.Length);
				if (i > 0)
					fields.Append(' ');
				fields.Append(record.Length.ToString(CultureInfo.InvariantCulture)).Append(',').Append(memberInfo[i].Length.ToString(CultureInfo.InvariantCulture));
				record.Append(memberInfo[i].Format(fieldValues[i]));
			}
			writer.WriteStartElement(rootTag);
			writer.WriteAttributeString("NUMBER", number.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("COUNT", headerCount.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("FIELDS", fields.ToString());
			writer.WriteString(record.ToString());
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the message header and the record under rootTag, and gives back its fields as they
		/// stand, pad included, in the order written; there are at least headerCount of them (the
		/// missing ones null). The maps name the record's 32- and 64-bit number fields in wire order,
		/// as the record is written; its FIELDS attribute already tells where each field is.
		/// </summary>
		protected string[] ReadXml(XmlReader reader, string rootTag, int headerCount, Dictionary<string, int> toUint32Mapping, Dictionary<string, int> toUint64Mapping, Dictionary<string, int> toUint8Mapping, Dictionary<string, int> toDateMapping)
		{
			if (StartRead(reader, false) || !reader.ReadToDescendant(rootTag))
				return new string[headerCount];
			var count = int.Parse(reader.GetAttribute("COUNT"), CultureInfo.InvariantCulture);
			var fields = reader.GetAttribute("FIELDS").Split(' ');
			var record = reader.ReadElementContentAsString();
			var values = new string[Math.Max(count, fields.Length)];
			for (int i = 0; i < fields.Length; i++)
			{
				var field = fields[i].Split(',');
				int start = int.Parse(field[0], CultureInfo.InvariantCulture), length = int.Parse(field[1], CultureInfo.InvariantCulture);
				if (start < record.Length)
					values[i] = record.Substring(start, Math.Min(length, record.Length - start));
			}
			return values;
		}

		#endregion

		#region Record text setters

		/// <summary>
		/// The first call after Initialize sets XCoord, the second YCoord.
		/// </summary>
		protected string SCoordinate
		{
			set { SetRecordText(m_coordinatesRead++ == 0 ? "XCoord" : "YCoord", value); }
		}

		protected string SOdoMeter { set { SetRecordText("OdoMeter", value); } }
		protected string SShift { set { SetRecordText("Shift", value); } }
		protected string SRouteUniqueIdReference { set { SetRecordText("RouteUniqueIdReference", value); } }
		protected string SOrderUniqueIdReference { set { SetRecordText("OrderUniqueIdReference", value); } }
		protected string SShiftSequence { set { SetRecordText("ShiftSequence", value); } }
		protected string SCostDept { set { SetRecordText("CostDept", value); } }
		protected string SBreakType { set { SetRecordText("BreakType", value); } }
		protected string SLocation { set { SetRecordText("Location", value); } }
		protected string SDriverSequence { set { SetRecordText("DriverSequence", value); } }
		protected string SDriverName { set { SetRecordText("DriverName", value); } }
		protected string SRemarks { set { SetRecordText("Remarks", value); } }
		protected string SReason { set { SetRecordText("Reason", value); } }
		protected string SOtherReason { set { SetRecordText("OtherReason", value); } }

		/// <summary>
		/// The record's day, month, year, hour and minute joined ("ddMMyyHHmm"); blank is no time.
		/// </summary>
		protected string SStartTime
		{
			set
			{
				SetRecordField("StartTime", string.IsNullOrWhiteSpace(value) ? null : (object)DateTime.ParseExact(value, RecordTimeFormat, CultureInfo.InvariantCulture));
			}
		}

		private void SetRecordText(string name, string text)
		{
			text = text == null ? null : text.Trim();
			SetRecordField(name, string.IsNullOrEmpty(text) ? null : text);
		}

		/// <summary>
		/// Sets the message's own property of that name (the most derived one); a number or code
		/// property takes the text as a number.
		/// </summary>
		private void SetRecordField(string name, object value)
		{
			PropertyInfo property = null;
			for (var type = GetType(); property == null; type = type.BaseType)
				property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			var target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
			if (value is string && target != typeof(string))
			{
				var number = long.Parse((string)value, CultureInfo.InvariantCulture);
				value = target.IsEnum ? Enum.ToObject(target, number) : Convert.ChangeType(number, target, CultureInfo.InvariantCulture);
			}
			property.SetValue(this, value, null);
		}

		#endregion

		#region JSON

		/// <summary>
		/// Brings the values to what the fixed-width record carries, so the JSON form and the
		/// record agree: the time to the minute, texts in the record's characters.
		/// </summary>
		protected void PrepareJson(ref DateTime? time)
		{
			if (time != null)
				time = time.Value.AddTicks(-(time.Value.Ticks % TimeSpan.TicksPerMinute));
		}

		protected void PrepareJson(ref DateTime? time, ref string text)
		{
			PrepareJson(ref time);
			text = text.Normalize(false);
		}

		protected void PrepareJson(ref DateTime? time, ref string text, ref string text2)
		{
			PrepareJson(ref time, ref text);
			text2 = text2.Normalize(false);
		}

		/// <summary>
		/// A code goes as its number in both forms, so it is taken as it is.
		/// </summary>
		protected void PrepareJson<T>(ref DateTime? time, ref T? code, ref string text) where T : struct
		{
			PrepareJson(ref time, ref text);
		}

		protected void PrepareJson<T>(ref DateTime? time, ref string text, ref T? code) where T : struct
		{
			PrepareJson(ref time, ref text);
		}

		#endregion

		#region Text

		/// <summary>
		/// The printable ASCII characters a record may carry, with their codes; built once.
		/// </summary>
		private static Dictionary<string, int> GetAsciiCharacters()
		{
			if (_asciiCharactersTables == null)
			{
				var table = new Dictionary<string, int>();
				for (int code = 32; code < 127; code++)
					table[((char)code).ToString()] = code;
				_asciiCharactersTables = table;
			}
			return _asciiCharactersTables;
		}

		/// <summary>
		/// Puts a text in the record's characters: an accented letter becomes its plain letter,
		/// any other character outside printable ASCII a space; upperCase also upper-cases it.
		/// </summary>
		internal static string ToRecordText(string text, bool upperCase)
		{
			var table = GetAsciiCharacters();
			var result = new StringBuilder(text.Length);
			foreach (var c in text.Normalize(NormalizationForm.FormD))
			{
				if (table.ContainsKey(c.ToString()))
					result.Append(upperCase ? char.ToUpperInvariant(c) : c);
				else if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
					result.Append(' ');
			}
			return result.ToString();
		}

		#endregion

		#region Container record, format 2

		/// <summary>
		/// Format 2 of a container record (a container put on): every value goes in its DCS1.5
		/// record form. The odometer and coordinates, not nullable in the records, go as 0 when
		/// unknown; the references, the date and the reject reason stay as they are (nullable);
		/// the mode and the container number go in the record's characters, upper case.
		/// </summary>
		protected void EncodeFormat2(ref int? odoMeter, ref int? routeUniqueIdReference, ref int? orderUniqueIdReference, ref string recordDateTime, ref string mode, ref string containerNumber, ref int? rejectReason, ref int? xCoord, ref int? yCoord)
		{
			odoMeter = odoMeter ?? 0;
			xCoord = xCoord ?? 0;
			yCoord = yCoord ?? 0;
			mode = mode.Normalize(true);
			containerNumber = containerNumber.Normalize(true);
		}

		#endregion
	}

	/// <summary>
	/// The field texts of the DCS1.5 records: numbers as plain unsigned digits, the date and time
	/// as two-digit parts, texts in the record's characters; null stays null (the field's pad).
	/// </summary>
	internal static class DcsRecordExtensions
	{
		public static string ToUint8String<T>(this T? value) where T : struct, IConvertible
		{
			return value == null ? null : value.Value.ToByte(CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
		}

		public static string ToUint32String(this int? value)
		{
			return value == null ? null : Convert.ToUInt32(value.Value).ToString(CultureInfo.InvariantCulture);
		}

		public static string ToUint64String(this int? value)
		{
			return value == null ? null : Convert.ToUInt64(value.Value).ToString(CultureInfo.InvariantCulture);
		}

		public static string ToDateString(this DateTime? value)
		{
			return ToPart(value, "dd");
		}

		public static string ToMonthString(this DateTime? value)
		{
			return ToPart(value, "MM");
		}

		public static string ToYearString(this DateTime? value)
		{
			return ToPart(value, "yy");
		}

		public static string ToHourString(this DateTime? value)
		{
			return ToPart(value, "HH");
		}

		public static string ToMinuteString(this DateTime? value)
		{
			return ToPart(value, "mm");
		}

		private static string ToPart(DateTime? value, string format)
		{
			return value == null ? null : value.Value.ToString(format, CultureInfo.InvariantCulture);
		}

		public static string Normalize(this string text, bool upperCase)
		{
			return text == null ? null : DcsMessage.ToRecordText(text, upperCase);
		}
	}
}
