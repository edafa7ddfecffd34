/*
 * Holds one navigation record as nullable fields: current coordinates, odometer, shift, route and
 * order references, a shift sequence, a destination position and address, and a drive-started
 * flag. Each field has one wire name, used in ReadXml, WriteXml, the JSON index table, ReadJson
 * and WriteJson, so a rename has to be made in all five places or the field stops round-tripping.
 * The readers match input by name, so input order does not matter and unknown names are skipped.
 * The writers go through every field in one fixed order. A field absent from the input keeps the
 * value it had before the read.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// XmlRoot names the root element DCS_MESSAGE, which OrderLineMessage also uses, so the element
	/// name alone does not tell the two types apart. The DcsMessage attribute tags this class with
	/// 176 and the Query kind.
	/// </summary>
	[Serializable]
	[XmlRoot("DCS_MESSAGE")]
	[DcsMessage(176, DcsMessageType.Query)]
	public class NavigationMessage : DcsMessage, IHasRouteUniqueIdReference, IHasShift, ICoordinateMessage, IXmlSerializable, IJsonSerializable, IDcsMessage
	{
		/// <summary>
		/// These backing fields are hidden from debugger views so that only the properties show.
		/// The serializers below assign the fields directly, so any logic added to a property
		/// setter will not run when a message is read.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _OdoMeter;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _XCoord;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _YCoord;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Shift;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _RouteUniqueIdReference;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _OrderUniqueIdReference;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _ShiftSequence;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _DestinationLat;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _DestinationLon;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _DestinationCity;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _DestinationAddress;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _DestinationCountry;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Started? _Started;

		/// X-coordinate
		public int? XCoord
		{
			get => _XCoord;
			set => _XCoord = value;
		}

		/// Y-coordinate
		public int? YCoord
		{
			get => _YCoord;
			set => _YCoord = value;
		}

		/// Odometer
		public int? OdoMeter
		{
			get => _OdoMeter;
			set => _OdoMeter = value;
		}

		/// Shift
		public string Shift
		{
			get => _Shift;
			set => _Shift = value;
		}

		/// Route Unique Reference
		public int? RouteUniqueIdReference
		{
			get => _RouteUniqueIdReference;
			set => _RouteUniqueIdReference = value;
		}

		/// Order Unique Reference
		public int? OrderUniqueIdReference
		{
			get => _OrderUniqueIdReference;
			set => _OrderUniqueIdReference = value;
		}

		/// ShiftTransaction position
		public int? ShiftSequence
		{
			get => _ShiftSequence;
			set => _ShiftSequence = value;
		}

		/// Destination Latitude
		public int? DestinationLat
		{
			get => _DestinationLat;
			set => _DestinationLat = value;
		}

		/// Destination Longitude
		public int? DestinationLon
		{
			get => _DestinationLon;
			set => _DestinationLon = value;
		}

		/// Destination City
		public string DestinationCity
		{
			get => _DestinationCity;
			set => _DestinationCity = value;
		}

		/// Destination Address
		public string DestinationAddress
		{
			get => _DestinationAddress;
			set => _DestinationAddress = value;
		}

		/// Destination Country
		public string DestinationCountry
		{
			get => _DestinationCountry;
			set => _DestinationCountry = value;
		}

		/// When the driver has started driving to the destination
		public Started? Started
		{
			get => _Started;
			set => _Started = value;
		}

		/// <summary>
		/// The reader must be on the message element. A self-closing element is consumed by Skip
		/// and every field keeps its current value. Otherwise each child element is read by local
		/// name until the closing tag, which is consumed too, so the caller's reader ends up past
		/// this message.
		/// </summary>
		void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			if (reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement();
			reader.MoveToContent();
			// Each read call consumes its whole element, and MoveToContent then steps over
			// whitespace and comments. The loop therefore stops when the next content node is no
			// longer an element, which is normally the parent's end tag.
			while (reader.NodeType == XmlNodeType.Element)
			{
				// Matching uses the local name only and does not depend on order. If an element
				// appears twice, the later value overwrites the earlier one.
				switch (reader.LocalName)
				{
					case "X_COORD":
						_XCoord = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "Y_COORD":
						_YCoord = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "ODOMETER":
						_OdoMeter = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "SHIFT":
						_Shift = reader.ReadElementContentAsString();
						break;
					case "ROUTE_UNIQUE_REFERENCE":
						_RouteUniqueIdReference = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "ORDER_UNIQUE_REFERENCE":
						_OrderUniqueIdReference = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "SEQUENCE_NBR":
						_ShiftSequence = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "LAT_DESTINATION":
						_DestinationLat = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "LONG_DESTINATION":
						_DestinationLon = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "DEST_CITY":
						_DestinationCity = reader.ReadElementContentAsString();
						break;
					case "DEST_ADDRESS":
						_DestinationAddress = reader.ReadElementContentAsString();
						break;
					case "DEST_COUNTRY_CODE":
						_DestinationCountry = reader.ReadElementContentAsString();
						break;
					case "DRIVE_STARTED":
						_Started = reader.ReadBoolean(ref _Started);
						break;
					default:
						// An unknown element is skipped whole, children included, so extra
						// elements in the input do not stop the read.
						reader.Skip();
						break;
				}

				reader.MoveToContent();
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// This writes only the child elements. Under IXmlSerializable, the serializer writes the
		/// DCS_MESSAGE start and end tags around this call.
		/// </summary>
		void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			WriteXmlElement(writer, "X_COORD", _XCoord);
			WriteXmlElement(writer, "Y_COORD", _YCoord);
			WriteXmlElement(writer, "ODOMETER", _OdoMeter);
			WriteXmlElement(writer, "SHIFT", _Shift);
			WriteXmlElement(writer, "ROUTE_UNIQUE_REFERENCE", _RouteUniqueIdReference);
			WriteXmlElement(writer, "ORDER_UNIQUE_REFERENCE", _OrderUniqueIdReference);
			WriteXmlElement(writer, "SEQUENCE_NBR", _ShiftSequence);
			WriteXmlElement(writer, "LAT_DESTINATION", _DestinationLat);
			WriteXmlElement(writer, "LONG_DESTINATION", _DestinationLon);
			WriteXmlElement(writer, "DEST_CITY", _DestinationCity);
			WriteXmlElement(writer, "DEST_ADDRESS", _DestinationAddress);
			WriteXmlElement(writer, "DEST_COUNTRY_CODE", _DestinationCountry);
			// DRIVE_STARTED is written by a dedicated nullable-boolean writer rather than
			// WriteXmlElement, and ReadXml reads it back with ReadBoolean.
			writer.WriteNullableBooleanElement("DRIVE_STARTED", _Started);
		}

		/// <summary>
		/// Maps each JSON property name to a case number in ReadJson's switch. For example, SHIFT
		/// gives 3, and case 3 stores the value in _Shift. A name missing from this table gives -1,
		/// matches no case and is dropped. Keys and numbers must stay in step with the switch
		/// labels.
		/// </summary>
		private static Dictionary<string, int> _jsonReadIndex = new Dictionary<string, int>
		{
			{ "X_COORD", 0 }, { "Y_COORD", 1 }, { "ODOMETER", 2 }, { "SHIFT", 3 },
			{ "ROUTE_UNIQUE_REFERENCE", 4 }, { "ORDER_UNIQUE_REFERENCE", 5 }, { "SEQUENCE_NBR", 6 },
			{ "LAT_DESTINATION", 7 }, { "LONG_DESTINATION", 8 }, { "DEST_CITY", 9 },
			{ "DEST_ADDRESS", 10 }, { "DEST_COUNTRY_CODE", 11 }, { "DRIVE_STARTED", 12 }
		};

		void IJsonSerializable.ReadJson(JsonReader reader)
		{
			{
				// Moves to the first token and rejects input whose first token is not the opening
				// brace of an object.
				if (reader.Read() && reader.TokenType != JsonToken.StartObject) throw new JsonSerializationException("Expected StartObject while deserializing type Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages.NavigationMessage.");
				// The whole object is loaded into a JObject, so the loop below works on an
				// in-memory tree rather than on the streaming reader.
				var token = JToken.ReadFrom(reader);
				if (!(token is JObject)) throw new JsonSerializationException("Expected JObject while deserializing type Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages.NavigationMessage.");
				var obj = (JObject)token;
				// Each pass takes the first remaining property, stores its value and then removes
				// it, so the count falls by one every pass. An object with 13 properties ends
				// after 13 passes, and an empty object leaves every field unchanged.
				while (obj.Count != 0)
				{
					var prop = (JProperty)obj.First;
					switch (_jsonReadIndex.GetValueOrDefault(prop.Name, -1))
					{
						case 0: /* X_COORD */
							_XCoord = (int?)prop.Value.ToObject<int?>();
							break;
						case 1: /* Y_COORD */
							_YCoord = (int?)prop.Value.ToObject<int?>();
							break;
						case 2: /* ODOMETER */
							_OdoMeter = (int?)prop.Value.ToObject<int?>();
							break;
						case 3: /* SHIFT */
							_Shift = (string)prop.Value.ToObject<string>();
							break;
						case 4: /* ROUTE_UNIQUE_REFERENCE */
							_RouteUniqueIdReference = (int?)prop.Value.ToObject<int?>();
							break;
						case 5: /* ORDER_UNIQUE_REFERENCE */
							_OrderUniqueIdReference = (int?)prop.Value.ToObject<int?>();
							break;
						case 6: /* SEQUENCE_NBR */
							_ShiftSequence = (int?)prop.Value.ToObject<int?>();
							break;
						case 7: /* LAT_DESTINATION */
							_DestinationLat = (int?)prop.Value.ToObject<int?>();
							break;
						case 8: /* LONG_DESTINATION */
							_DestinationLon = (int?)prop.Value.ToObject<int?>();
							break;
						case 9: /* DEST_CITY */
							_DestinationCity = (string)prop.Value.ToObject<string>();
							break;
						case 10: /* DEST_ADDRESS */
							_DestinationAddress = (string)prop.Value.ToObject<string>();
							break;
						case 11: /* DEST_COUNTRY_CODE */
							_DestinationCountry = (string)prop.Value.ToObject<string>();
							break;
						case 12: /* DRIVE_STARTED */
							_Started = prop.Value.ToObject<Started?>(ref _Started);
							break;
					}
					// Removal happens for known and unknown names alike, and that is what
					// guarantees the loop ends.
					prop.Remove();
				}
			}
		}

		private static Dictionary<string, int> _jsonWriteIndex;

		/// <summary>
		/// Writes property name and value pairs only. The caller must already have opened the JSON
		/// object and must close it afterwards, because a property name is invalid outside an
		/// object. WriteValue with a null nullable int or a null string writes JSON null, so every
		/// property is always present.
		/// </summary>
		void IJsonSerializable.WriteJson(JsonWriter writer)
		{
			writer.WritePropertyName("X_COORD");
			writer.WriteValue(_XCoord);
			writer.WritePropertyName("Y_COORD");
			writer.WriteValue(_YCoord);
			writer.WritePropertyName("ODOMETER");
			writer.WriteValue(_OdoMeter);
			writer.WritePropertyName("SHIFT");
			writer.WriteValue(_Shift);
			writer.WritePropertyName("ROUTE_UNIQUE_REFERENCE");
			writer.WriteValue(_RouteUniqueIdReference);
			writer.WritePropertyName("ORDER_UNIQUE_REFERENCE");
			writer.WriteValue(_OrderUniqueIdReference);
			writer.WritePropertyName("SEQUENCE_NBR");
			writer.WriteValue(_ShiftSequence);
			writer.WritePropertyName("LAT_DESTINATION");
			writer.WriteValue(_DestinationLat);
			writer.WritePropertyName("LONG_DESTINATION");
			writer.WriteValue(_DestinationLon);
			writer.WritePropertyName("DEST_CITY");
			writer.WriteValue(_DestinationCity);
			writer.WritePropertyName("DEST_ADDRESS");
			writer.WriteValue(_DestinationAddress);
			writer.WritePropertyName("DEST_COUNTRY_CODE");
			writer.WriteValue(_DestinationCountry);
			writer.WritePropertyName("DRIVE_STARTED");
			// The nullable Started value is written by a WriteJson extension for that type.
			// ReadJson reads it back through ToObject with the field passed by reference.
			_Started.WriteJson(writer);
		}
	}
}
