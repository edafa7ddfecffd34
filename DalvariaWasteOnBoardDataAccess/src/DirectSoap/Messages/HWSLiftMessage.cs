/*
 * Carries one lift event from the device to DCS as a query-type DcsMessage: how the lift was
 * matched, where it happened, gross, tare and net weights, route, order and order-line references,
 * a tag, three timestamps, four yes/no flags and three error codes. Every property is nullable or
 * a string, so each part can be left unset. ReadXml and WriteXml mirror each other: each begins
 * with the base step (StartRead or StartWrite), then handles the same attribute names in the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

using Newtonsoft.Json;


namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// <see cref="DcsMessage" /> to send from the device to DCS: Lift information.
	/// </summary>
	[XmlRoot("DCS_MESSAGE")]
	[DcsMessage(MessageCode.HWSLift, DcsMessageType.Query)]
	[Serializable]
	public class HWSLiftMessage : DcsMessage, IXmlSerializable, IJsonSerializable
	{
		#region Private Fields

		/// <summary>
		/// Read with ReadNullableEnum and written under MATCH_TYPE; null means no match type was
		/// given.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LiftMatchType? m_MatchType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_XCoord;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_YCoord;

		/// <summary>
		/// Gross, tare and net weight are kept apart and each may be null, so a lift without a
		/// weighing result can still be sent.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal? m_GrossWeight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal? m_TarraWeight;

		/// <summary>
		/// Net weight is stored and sent as given, never derived from the other two: a gross of
		/// 1200 and a tare of 200 do not fill in a net of 1000, so a caller must set it for it to
		/// be sent.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal? m_NetWeight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_OrderLineUniqueIdReference;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_OrderUniqueIdReference;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_RouteUniqueIdReference;

		/// <summary>
		/// Tag and ExportReference are plain strings, read with ReadStringAttribute and written
		/// under TAG and EXPORT_REFERENCE.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_Tag;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_ExportReference;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? m_GpsTimestamp;

		/// <summary>
		/// IntBoolean keeps yes/no flags in the integer form used on the wire; null means the flag
		/// is not sent.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IntBoolean? m_IsCleared;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IntBoolean? m_IsCollected;

		/// <summary>
		/// Two of the three error codes are integers, while the weighing code is kept as text and
		/// goes through the string reader.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_ErrorCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_TagErrorCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_WeighingErrorCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IntBoolean? m_IsDumped;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? m_InstrumentTimestamp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IntBoolean? m_IsContaminated;

		/// <summary>
		/// Static lookups for match type names, one for XML and one for JSON, shared by every lift
		/// message.
		/// </summary>
		private static Dictionary<string, int> m_MatchTypes;

		private static Dictionary<string, int> m_JsonMatchTypes;

		#endregion

		#region Public Properties

		public LiftMatchType? MatchType
		{
			get { return m_MatchType; } set { m_MatchType = value; }
		}

		public int? XCoord
		{
			get { return m_XCoord; } set { m_XCoord = value; }
		}

		public int? YCoord
		{
			get { return m_YCoord; } set { m_YCoord = value; }
		}

		public decimal? GrossWeight
		{
			get { return m_GrossWeight; } set { m_GrossWeight = value; }
		}

		public decimal? TarraWeight
		{
			get { return m_TarraWeight; } set { m_TarraWeight = value; }
		}

		public decimal? NetWeight
		{
			get { return m_NetWeight; } set { m_NetWeight = value; }
		}

		/// <summary>
		/// Paired with GpsTimestamp and InstrumentTimeStamp; the three times are set separately.
		/// </summary>
		public DateTime? Time
		{
			// Auto-property, the only one here without an m_ field of its own; its value still
			// travels as the TIME attribute in both XML methods.
			get; set;
		}

		public int? OrderLineUniqueIdReference
		{
			get { return m_OrderLineUniqueIdReference; } set { m_OrderLineUniqueIdReference = value; }
		}

		public int? OrderUniqueIdReference
		{
			get { return m_OrderUniqueIdReference; } set { m_OrderUniqueIdReference = value; }
		}

		public int? RouteUniqueIdReference
		{
			get { return m_RouteUniqueIdReference; } set { m_RouteUniqueIdReference = value; }
		}

		public string Tag
		{
			get { return m_Tag; } set { m_Tag = value; }
		}

		public string ExportReference
		{
			get { return m_ExportReference; } set { m_ExportReference = value; }
		}

		public DateTime? GpsTimestamp
		{
			get { return m_GpsTimestamp; } set { m_GpsTimestamp = value; }
		}

		public IntBoolean? IsCleared
		{
			get { return m_IsCleared; } set { m_IsCleared = value; }
		}

		public IntBoolean? IsCollected
		{
			get { return m_IsCollected; } set { m_IsCollected = value; }
		}

		public int? ErrorCode
		{
			get { return m_ErrorCode; } set { m_ErrorCode = value; }
		}

		public int? TagErrorCode
		{
			get { return m_TagErrorCode; } set { m_TagErrorCode = value; }
		}

		public string WeighingErrorCode
		{
			get { return m_WeighingErrorCode; } set { m_WeighingErrorCode = value; }
		}

		public IntBoolean? IsDumped
		{
			get { return m_IsDumped; } set { m_IsDumped = value; }
		}

		/// <summary>
		/// The property spelling differs from the backing field m_InstrumentTimestamp; renaming
		/// either affects callers.
		/// </summary>
		public DateTime? InstrumentTimeStamp
		{
			get { return m_InstrumentTimestamp; } set { m_InstrumentTimestamp = value; }
		}

		public IntBoolean? IsContaminated
		{
			get { return m_IsContaminated; } set { m_IsContaminated = value; }
		}

		#endregion

		/// <summary>
		/// Explicit implementation under the DCS_MESSAGE root; keep it in step with the JSON reader
		/// and writer.
		/// </summary>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			// The base StartRead runs before any field of this message is read, matching
			// StartWrite at the top of WriteXml.
			StartRead(reader, false);
			MatchType = reader.ReadNullableEnum<LiftMatchType>("MATCH_TYPE");
			XCoord = reader.ReadNullableIntAttribute("XCOORD");
			YCoord = reader.ReadNullableIntAttribute("YCOORD");
			// The three weights are read as nullable decimals, so a value such as 12.5 is held as
			// an exact decimal rather than going through double.
			GrossWeight = reader.ReadNullableDecimalAttribute("GROSS_WEIGHT");
			TarraWeight = reader.ReadNullableDecimalAttribute("TARRA_WEIGHT");
			NetWeight = reader.ReadNullableDecimalAttribute("NET_WEIGHT");
			// All three timestamps come through ReadDateTimeAttribute into nullable properties,
			// each from its own attribute: TIME, GPS_TIMESTAMP and INSTRUMENT_TIMESTAMP.
			Time = reader.ReadDateTimeAttribute("TIME");
			// Reads run ROUTE, then ORDER, then ORDER_LINE, the reverse of the order the fields
			// are declared in; WriteXml follows this read order.
			RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
			OrderUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_UNIQUE_ID");
			OrderLineUniqueIdReference = reader.ReadNullableIntAttribute("ORDER_LINE_UNIQUE_ID");
			Tag = reader.ReadStringAttribute("TAG");
			ExportReference = reader.ReadStringAttribute("EXPORT_REFERENCE");
			GpsTimestamp = reader.ReadDateTimeAttribute("GPS_TIMESTAMP");
			// The four flags IS_CLEARED, IS_COLLECTED, IS_DUMPED and IS_CONTAMINATED share
			// ReadNullableEnum with MATCH_TYPE; they are spread through the list rather than
			// grouped.
			IsCleared = reader.ReadNullableEnum<IntBoolean>("IS_CLEARED");
			IsCollected = reader.ReadNullableEnum<IntBoolean>("IS_COLLECTED");
			ErrorCode = reader.ReadNullableIntAttribute("ERROR_CODE");
			TagErrorCode = reader.ReadNullableIntAttribute("TAG_ERROR_CODE");
			WeighingErrorCode = reader.ReadStringAttribute("WEIGHING_ERROR_CODE");
			IsDumped = reader.ReadNullableEnum<IntBoolean>("IS_DUMPED");
			InstrumentTimeStamp = reader.ReadDateTimeAttribute("INSTRUMENT_TIMESTAMP");
			IsContaminated = reader.ReadNullableEnum<IntBoolean>("IS_CONTAMINATED");
		}

		/// <summary>
		/// The fields travel as attributes of the message element, under the names ReadXml reads.
		/// </summary>
		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			// Writes mirror ReadXml one for one, 21 attributes in the same order; a field added to
			// only one of the two methods is lost when a message goes out and comes back.
			StartWrite(writer);
			// MatchType and the IntBoolean flags go through the same WriteAttribute call as the
			// numbers, in whatever text form that call gives an enum.
			writer.WriteAttribute("MATCH_TYPE", MatchType);
			writer.WriteAttribute("XCOORD", XCoord);
			writer.WriteAttribute("YCOORD", YCoord);
			writer.WriteAttribute("GROSS_WEIGHT", GrossWeight);
			writer.WriteAttribute("TARRA_WEIGHT", TarraWeight);
			writer.WriteAttribute("NET_WEIGHT", NetWeight);
			writer.WriteAttribute("TIME", Time);
			writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
			writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
			writer.WriteAttribute("ORDER_LINE_UNIQUE_ID", OrderLineUniqueIdReference);
			writer.WriteAttribute("TAG", Tag);
			writer.WriteAttribute("EXPORT_REFERENCE", ExportReference);
			writer.WriteAttribute("GPS_TIMESTAMP", GpsTimestamp);
			writer.WriteAttribute("IS_CLEARED", IsCleared);
			writer.WriteAttribute("IS_COLLECTED", IsCollected);
			// ERROR_CODE and TAG_ERROR_CODE go out as integers and WEIGHING_ERROR_CODE as text,
			// matching the readers ReadXml uses for them.
			writer.WriteAttribute("ERROR_CODE", ErrorCode);
			writer.WriteAttribute("TAG_ERROR_CODE", TagErrorCode);
			writer.WriteAttribute("WEIGHING_ERROR_CODE", WeighingErrorCode);
			writer.WriteAttribute("IS_DUMPED", IsDumped);
			writer.WriteAttribute("INSTRUMENT_TIMESTAMP", InstrumentTimeStamp);
			writer.WriteAttribute("IS_CONTAMINATED", IsContaminated);
		}

		#region IJsonSerializable

		void IJsonSerializable.ReadJson(JsonReader reader)
		{
		}

		void IJsonSerializable.WriteJson(JsonWriter writer)
		{
		}

		#endregion
	}
}
