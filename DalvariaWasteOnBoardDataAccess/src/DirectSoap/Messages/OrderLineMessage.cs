/*
 * Holds one order line as nullable fields: a sequence number and action code, three menu strings
 * and an icon choice, route, order and order-line references, navigation city, address and
 * coordinates, info lines, and product, container and disposal texts, plus a registration, a
 * layout and an amount. In ReadXml, StartRead handles the message element before the child fields
 * are read. In WriteXml, StartWrite runs before any child element is written. Each of the 32
 * fields has one wire name, shared by the XML elements, the JSON index table and both JSON
 * methods. The readers match by name and leave unmatched fields untouched, and the writers visit
 * all 32 fields in one fixed order.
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
	/// DCS_MESSAGE is the same root name NavigationMessage uses, so the element name does not
	/// identify the type. The DcsMessage attribute tags this class with 9 and the Command kind.
	/// </summary>
	[Serializable]
	[XmlRoot("DCS_MESSAGE")]
	[DcsMessage(9, DcsMessageType.Command)]
	public class OrderLineMessage : DcsMessage, IHasRouteUniqueIdReference, IXmlSerializable, IJsonSerializable, IDcsMessage
	{
		/// <summary>
		/// These backing fields are hidden from debugger views. The serializers assign them
		/// directly, so logic added to a setter will not run when a message is read.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _SequenceNumber;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _ActionCode;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _MenuString1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _MenuString2;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _MenuString3;
		/// <summary>
		/// The three enum-typed fields are the menu icon, the registration and the layout. All
		/// three travel as integers in XML and through dedicated helpers in JSON, unlike the plain
		/// int and string fields.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private MenuIconOption? _MenuIconOption;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _RouteUniqueIdReference;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _OrderUniqueIdReference;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _OrderLineUniqueIdReference;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _NavCityName;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _NavAddressName;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _NavXCoordinate;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _NavYCoordinate;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _RouteCode;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _OrderDescription;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _InfoLine1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _InfoLine2;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Registration? _Registration;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _ProductDescription;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _ProductSynDescription;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _EquipmentType;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _ContainerNumber;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Layout? _Layout;
		/// <summary>
		/// This is the only decimal field. The XML path reads it with the decimal reader and the
		/// JSON path uses ToObject&lt;decimal?&gt;, so both paths keep its decimal type.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal? _Amount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _InfoLine3;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _InfoLine4;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _ServiceAdressInfo;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _ContainerDescription;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _ProductAction;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _ProductMaterialCode;
		/// <summary>
		/// Unlike the other unique references, this one is a string in every path, so non-numeric
		/// text round-trips unchanged.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _TruckScheduleUniqueIdReference;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _DisposalInternalExternal;

		/// Sequence Number
		public int? SequenceNumber
		{
			get => _SequenceNumber;
			set => _SequenceNumber = value;
		}

		/// For ShipmentStatus ACK: 0=Success, 1=Failure
		public int? ActionCode
		{
			get => _ActionCode;
			set => _ActionCode = value;
		}

		/// First custom string to show on device
		public string MenuString1
		{
			get => _MenuString1;
			set => _MenuString1 = value;
		}

		/// Second custom string to show on device
		public string MenuString2
		{
			get => _MenuString2;
			set => _MenuString2 = value;
		}

		/// Third custom string to show on device
		public string MenuString3
		{
			get => _MenuString3;
			set => _MenuString3 = value;
		}

		/// Which icon to show in the menu
		public MenuIconOption? MenuIconOption
		{
			get => _MenuIconOption;
			set => _MenuIconOption = value;
		}

		/// Link to Route Shift
		public int? RouteUniqueIdReference
		{
			get => _RouteUniqueIdReference;
			set => _RouteUniqueIdReference = value;
		}

		/// Link to Order
		public int? OrderUniqueIdReference
		{
			get => _OrderUniqueIdReference;
			set => _OrderUniqueIdReference = value;
		}

		/// Link to Order Line
		public int? OrderLineUniqueIdReference
		{
			get => _OrderLineUniqueIdReference;
			set => _OrderLineUniqueIdReference = value;
		}

		/// City name for navigation
		public string NavCityName
		{
			get => _NavCityName;
			set => _NavCityName = value;
		}

		/// Address for navigation
		public string NavAddressName
		{
			get => _NavAddressName;
			set => _NavAddressName = value;
		}

		/// X Waarde X-coordinaat
		public int? NavXCoordinate
		{
			get => _NavXCoordinate;
			set => _NavXCoordinate = value;
		}

		/// Y Waarde Y-coordinaat
		public int? NavYCoordinate
		{
			get => _NavYCoordinate;
			set => _NavYCoordinate = value;
		}

		/// Driver service code
		public string RouteCode
		{
			get => _RouteCode;
			set => _RouteCode = value;
		}

		/// Description or Identifier linked for example: account code , ak
		public string OrderDescription
		{
			get => _OrderDescription;
			set => _OrderDescription = value;
		}

		/// Info line 1 for driver service info
		public string InfoLine1
		{
			get => _InfoLine1;
			set => _InfoLine1 = value;
		}

		/// Info line 2 for driver service info
		public string InfoLine2
		{
			get => _InfoLine2;
			set => _InfoLine2 = value;
		}

		/// R Registration
		public Registration? Registration
		{
			get => _Registration;
			set => _Registration = value;
		}

		/// Service Product Description
		public string ProductDescription
		{
			get => _ProductDescription;
			set => _ProductDescription = value;
		}

		/// Product Description
		public string ProductSynDescription
		{
			get => _ProductSynDescription;
			set => _ProductSynDescription = value;
		}

		/// Type Service
		public string EquipmentType
		{
			get => _EquipmentType;
			set => _EquipmentType = value;
		}

		/// Identifier or description for container
		public string ContainerNumber
		{
			get => _ContainerNumber;
			set => _ContainerNumber = value;
		}

		public Layout? Layout
		{
			get => _Layout;
			set => _Layout = value;
		}

		/// <summary>
		/// This is carried as a decimal in both formats, so a value such as 12.50 keeps its
		/// fractional digits and goes through no floating-point conversion.
		/// </summary>
		public decimal? Amount
		{
			get => _Amount;
			set => _Amount = value;
		}

		/// Info line 3 for driver service info
		public string InfoLine3
		{
			get => _InfoLine3;
			set => _InfoLine3 = value;
		}

		/// Info line 4 for driver service info
		public string InfoLine4
		{
			get => _InfoLine4;
			set => _InfoLine4 = value;
		}

		/// Information about the address at the service location
		public string ServiceAdressInfo
		{
			get => _ServiceAdressInfo;
			set => _ServiceAdressInfo = value;
		}

		/// Container description like "Container 660 liter"
		public string ContainerDescription
		{
			get => _ContainerDescription;
			set => _ContainerDescription = value;
		}

		/// Defines the driverservice action， ST=Used as counter indicator ,PU= Pickup ,SW= Swap of coantainer , DE= Delivery
		public string ProductAction
		{
			get => _ProductAction;
			set => _ProductAction = value;
		}

		/// Material group declaration code
		public string ProductMaterialCode
		{
			get => _ProductMaterialCode;
			set => _ProductMaterialCode = value;
		}

		/// Truck schedule unique reference
		public string TruckScheduleUniqueIdReference
		{
			get => _TruckScheduleUniqueIdReference;
			set => _TruckScheduleUniqueIdReference = value;
		}

		/// Based on the product setup, display disposal information like “internal only”, “external only” or “I/E-The goods can be incinerated either in the internal installation or externally”
		public string DisposalInternalExternal
		{
			get => _DisposalInternalExternal;
			set => _DisposalInternalExternal = value;
		}

		/// <summary>
		/// The reader must be on the DCS_MESSAGE element. When this returns, the reader is past
		/// that element whether it was self-closing (consumed by Skip) or full (closed by
		/// ReadEndElement).
		/// </summary>
		void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			// The header comes from the element's attributes. A self-closing DCS_MESSAGE has no
			// children. Skip consumes it so the caller's reader is positioned after it, and every
			// field keeps its current value.
			if (StartRead(reader, false))
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement();
			reader.MoveToContent();
			// Each read call consumes its whole element, and MoveToContent then skips whitespace
			// and comments. The loop ends at the first content node that is not an element, which
			// is normally the closing tag.
			while (reader.NodeType == XmlNodeType.Element)
			{
				// Matching uses the local name only and does not depend on element order. A
				// repeated element overwrites the earlier value.
				switch (reader.LocalName)
				{
					case "SEQUENCE_NBR":
						_SequenceNumber = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "ACTION_CODE":
						_ActionCode = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "MENUSTRING1":
						_MenuString1 = reader.ReadElementContentAsString();
						break;
					case "MENUSTRING2":
						_MenuString2 = reader.ReadElementContentAsString();
						break;
					case "MENUSTRING3":
						_MenuString3 = reader.ReadElementContentAsString();
						break;
					case "MENUICON_OPT":
						// The integer is cast straight to the enum. C# does not check such casts,
						// so a number with no named member is still stored, and a null read stays
						// null through the nullable cast. REGISTRATION and LAYOUT follow the same
						// rule.
						_MenuIconOption = (MenuIconOption?)reader.ReadNullableElementContentAsInt();
						break;
					case "ROUTE_UNIQUE_REFERENCE":
						_RouteUniqueIdReference = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "ORDER_UNIQUE_REFERENCE":
						_OrderUniqueIdReference = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "ORDER_LINE_UNIQUE_REFERENCE":
						_OrderLineUniqueIdReference = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "NAV2CUSTOMER_CITY_NAME":
						_NavCityName = reader.ReadElementContentAsString();
						break;
					case "NAV2CUSTOMER_ADDRESS":
						_NavAddressName = reader.ReadElementContentAsString();
						break;
					case "NAV2CUSTOMER_X_WAARDE":
						_NavXCoordinate = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "NAV2CUSTOMER_Y_WAARDE":
						_NavYCoordinate = (int?)reader.ReadNullableElementContentAsInt();
						break;
					case "ROUTE_CODE":
						_RouteCode = reader.ReadElementContentAsString();
						break;
					case "ORDER_DESCR":
						_OrderDescription = reader.ReadElementContentAsString();
						break;
					case "INFO_LINE1":
						_InfoLine1 = reader.ReadElementContentAsString();
						break;
					case "INFO_LINE2":
						_InfoLine2 = reader.ReadElementContentAsString();
						break;
					case "REGISTRATION":
						_Registration = (Registration?)reader.ReadNullableElementContentAsInt();
						break;
					case "PRODUCT_DESCR":
						_ProductDescription = reader.ReadElementContentAsString();
						break;
					case "PRODUCT_SYN_DESCR":
						_ProductSynDescription = reader.ReadElementContentAsString();
						break;
					case "EQUIPMENT_TYPE":
						_EquipmentType = reader.ReadElementContentAsString();
						break;
					case "CONTAINER_NBR":
						_ContainerNumber = reader.ReadElementContentAsString();
						break;
					case "LAYOUT":
						_Layout = (Layout?)reader.ReadNullableElementContentAsInt();
						break;
					case "A_AMOUNT":
						// A_AMOUNT is the only element read with the decimal reader, which matches
						// the decimal field it fills.
						_Amount = (decimal?)reader.ReadNullableElementContentAsDecimal();
						break;
					case "INFO_LINE3":
						_InfoLine3 = reader.ReadElementContentAsString();
						break;
					case "INFO_LINE4":
						_InfoLine4 = reader.ReadElementContentAsString();
						break;
					case "SERVICE_ADDRESS_INFO":
						_ServiceAdressInfo = reader.ReadElementContentAsString();
						break;
					case "CONTAINER_DESCR":
						_ContainerDescription = reader.ReadElementContentAsString();
						break;
					case "PRODUCT_ACTION":
						_ProductAction = reader.ReadElementContentAsString();
						break;
					case "PRODUCT_MATERIAL_CODE":
						_ProductMaterialCode = reader.ReadElementContentAsString();
						break;
					case "TRUCK_SCHEDULE_UNIQUE_REFERENCE":
						// This reference is read as plain text, not as an integer like the other
						// unique references.
						_TruckScheduleUniqueIdReference = reader.ReadElementContentAsString();
						break;
					case "DISPOSAL_INTERNAL_EXTERNAL":
						_DisposalInternalExternal = reader.ReadElementContentAsString();
						break;
					default:
						// An unknown element is skipped whole, including its children, so extra
						// elements do not stop the read and change no field.
						reader.Skip();
						break;
				}

				reader.MoveToContent();
			}

			// Consumes the closing tag so the caller continues after this message.
			reader.ReadEndElement();
		}

		void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			// Elements are written in a fixed sequence. ReadXml matches them by name, so each name
			// here must stay identical to its case label there, or the value will be dropped on
			// reading as an unknown element. The header goes first, on the message element.
			StartWrite(writer);
			WriteXmlElement(writer, "SEQUENCE_NBR", _SequenceNumber);
			WriteXmlElement(writer, "ACTION_CODE", _ActionCode);
			WriteXmlElement(writer, "MENUSTRING1", _MenuString1);
			WriteXmlElement(writer, "MENUSTRING2", _MenuString2);
			WriteXmlElement(writer, "MENUSTRING3", _MenuString3);
			// The enum fields go through the same WriteXmlElement helper as the ints. ReadXml
			// reads them back as integers and casts them, so their written form must stay numeric
			// for a round trip.
			WriteXmlElement(writer, "MENUICON_OPT", _MenuIconOption);
			WriteXmlElement(writer, "ROUTE_UNIQUE_REFERENCE", _RouteUniqueIdReference);
			WriteXmlElement(writer, "ORDER_UNIQUE_REFERENCE", _OrderUniqueIdReference);
			WriteXmlElement(writer, "ORDER_LINE_UNIQUE_REFERENCE", _OrderLineUniqueIdReference);
			WriteXmlElement(writer, "NAV2CUSTOMER_CITY_NAME", _NavCityName);
			WriteXmlElement(writer, "NAV2CUSTOMER_ADDRESS", _NavAddressName);
			WriteXmlElement(writer, "NAV2CUSTOMER_X_WAARDE", _NavXCoordinate);
			WriteXmlElement(writer, "NAV2CUSTOMER_Y_WAARDE", _NavYCoordinate);
			WriteXmlElement(writer, "ROUTE_CODE", _RouteCode);
			WriteXmlElement(writer, "ORDER_DESCR", _OrderDescription);
			WriteXmlElement(writer, "INFO_LINE1", _InfoLine1);
			WriteXmlElement(writer, "INFO_LINE2", _InfoLine2);
			WriteXmlElement(writer, "REGISTRATION", _Registration);
			WriteXmlElement(writer, "PRODUCT_DESCR", _ProductDescription);
			WriteXmlElement(writer, "PRODUCT_SYN_DESCR", _ProductSynDescription);
			WriteXmlElement(writer, "EQUIPMENT_TYPE", _EquipmentType);
			WriteXmlElement(writer, "CONTAINER_NBR", _ContainerNumber);
			WriteXmlElement(writer, "LAYOUT", _Layout);
			// The amount goes out through the decimal overload, and ReadXml reads it back with the
			// decimal reader.
			WriteXmlElement(writer, "A_AMOUNT", _Amount);
			WriteXmlElement(writer, "INFO_LINE3", _InfoLine3);
			WriteXmlElement(writer, "INFO_LINE4", _InfoLine4);
			WriteXmlElement(writer, "SERVICE_ADDRESS_INFO", _ServiceAdressInfo);
			WriteXmlElement(writer, "CONTAINER_DESCR", _ContainerDescription);
			WriteXmlElement(writer, "PRODUCT_ACTION", _ProductAction);
			WriteXmlElement(writer, "PRODUCT_MATERIAL_CODE", _ProductMaterialCode);
			WriteXmlElement(writer, "TRUCK_SCHEDULE_UNIQUE_REFERENCE", _TruckScheduleUniqueIdReference);
			// This is the last element. A new field needs an entry here, a case in ReadXml, a key
			// in the JSON index table with the next number, 32, a matching case in ReadJson, and a
			// pair in WriteJson.
			WriteXmlElement(writer, "DISPOSAL_INTERNAL_EXTERNAL", _DisposalInternalExternal);
		}

		/// <summary>
		/// Maps each JSON property name to a case number in ReadJson's switch. For example,
		/// A_AMOUNT gives 23, and case 23 stores ToObject&lt;decimal?&gt; in _Amount. A name not in
		/// the table gives -1, matches no case and is dropped. The numbers are only switch labels
		/// and must stay equal to them.
		/// </summary>
		private static Dictionary<string, int> _jsonReadIndex = new Dictionary<string, int>
		{
			{ "SEQUENCE_NBR", 0 }, { "ACTION_CODE", 1 }, { "MENUSTRING1", 2 }, { "MENUSTRING2", 3 },
			{ "MENUSTRING3", 4 }, { "MENUICON_OPT", 5 }, { "ROUTE_UNIQUE_REFERENCE", 6 },
			{ "ORDER_UNIQUE_REFERENCE", 7 }, { "ORDER_LINE_UNIQUE_REFERENCE", 8 },
			{ "NAV2CUSTOMER_CITY_NAME", 9 }, { "NAV2CUSTOMER_ADDRESS", 10 },
			{ "NAV2CUSTOMER_X_WAARDE", 11 }, { "NAV2CUSTOMER_Y_WAARDE", 12 }, { "ROUTE_CODE", 13 },
			{ "ORDER_DESCR", 14 }, { "INFO_LINE1", 15 }, { "INFO_LINE2", 16 }, { "REGISTRATION", 17 },
			{ "PRODUCT_DESCR", 18 }, { "PRODUCT_SYN_DESCR", 19 }, { "EQUIPMENT_TYPE", 20 },
			{ "CONTAINER_NBR", 21 }, { "LAYOUT", 22 }, { "A_AMOUNT", 23 }, { "INFO_LINE3", 24 },
			{ "INFO_LINE4", 25 }, { "SERVICE_ADDRESS_INFO", 26 }, { "CONTAINER_DESCR", 27 },
			{ "PRODUCT_ACTION", 28 }, { "PRODUCT_MATERIAL_CODE", 29 },
			{ "TRUCK_SCHEDULE_UNIQUE_REFERENCE", 30 }, { "DISPOSAL_INTERNAL_EXTERNAL", 31 }
		};

		void IJsonSerializable.ReadJson(JsonReader reader)
		{
			{
				// Moves to the first token and rejects input whose first token is not the opening
				// brace of an object.
				if (reader.Read() && reader.TokenType != JsonToken.StartObject) throw new JsonSerializationException("Expected StartObject while deserializing type Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages.OrderLineMessage.");
				// The whole object is loaded into a JObject before any field is assigned, so the
				// switch below works on an in-memory tree.
				var token = JToken.ReadFrom(reader);
				if (!(token is JObject)) throw new JsonSerializationException("Expected JObject while deserializing type Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages.OrderLineMessage.");
				var obj = (JObject)token;
				// Each pass handles the first remaining property and then removes it. A full
				// message with 32 properties takes 32 passes, and an empty object changes no
				// field.
				while (obj.Count != 0)
				{
					var prop = (JProperty)obj.First;
					switch (_jsonReadIndex.GetValueOrDefault(prop.Name, -1))
					{
						case 0: /* SEQUENCE_NBR */
							_SequenceNumber = (int?)prop.Value.ToObject<int?>();
							break;
						case 1: /* ACTION_CODE */
							_ActionCode = (int?)prop.Value.ToObject<int?>();
							break;
						case 2: /* MENUSTRING1 */
							_MenuString1 = (string)prop.Value.ToObject<string>();
							break;
						case 3: /* MENUSTRING2 */
							_MenuString2 = (string)prop.Value.ToObject<string>();
							break;
						case 4: /* MENUSTRING3 */
							_MenuString3 = (string)prop.Value.ToObject<string>();
							break;
						case 5: /* MENUICON_OPT */
							// Enum-typed properties go through a ToObject overload that also
							// receives the current field by reference, while the int, decimal and
							// string properties use plain ToObject<T>.
							_MenuIconOption = prop.Value.ToObject<MenuIconOption?>(ref _MenuIconOption);
							break;
						case 6: /* ROUTE_UNIQUE_REFERENCE */
							_RouteUniqueIdReference = (int?)prop.Value.ToObject<int?>();
							break;
						case 7: /* ORDER_UNIQUE_REFERENCE */
							_OrderUniqueIdReference = (int?)prop.Value.ToObject<int?>();
							break;
						case 8: /* ORDER_LINE_UNIQUE_REFERENCE */
							_OrderLineUniqueIdReference = (int?)prop.Value.ToObject<int?>();
							break;
						case 9: /* NAV2CUSTOMER_CITY_NAME */
							_NavCityName = (string)prop.Value.ToObject<string>();
							break;
						case 10: /* NAV2CUSTOMER_ADDRESS */
							_NavAddressName = (string)prop.Value.ToObject<string>();
							break;
						case 11: /* NAV2CUSTOMER_X_WAARDE */
							_NavXCoordinate = (int?)prop.Value.ToObject<int?>();
							break;
						case 12: /* NAV2CUSTOMER_Y_WAARDE */
							_NavYCoordinate = (int?)prop.Value.ToObject<int?>();
							break;
						case 13: /* ROUTE_CODE */
							_RouteCode = (string)prop.Value.ToObject<string>();
							break;
						case 14: /* ORDER_DESCR */
							_OrderDescription = (string)prop.Value.ToObject<string>();
							break;
						case 15: /* INFO_LINE1 */
							_InfoLine1 = (string)prop.Value.ToObject<string>();
							break;
						case 16: /* INFO_LINE2 */
							_InfoLine2 = (string)prop.Value.ToObject<string>();
							break;
						case 17: /* REGISTRATION */
							// This uses the same by-reference enum path as MENUICON_OPT, so it
							// must stay in step with the WriteJson extension that writes
							// REGISTRATION.
							_Registration = prop.Value.ToObject<Registration?>(ref _Registration);
							break;
						case 18: /* PRODUCT_DESCR */
							_ProductDescription = (string)prop.Value.ToObject<string>();
							break;
						case 19: /* PRODUCT_SYN_DESCR */
							_ProductSynDescription = (string)prop.Value.ToObject<string>();
							break;
						case 20: /* EQUIPMENT_TYPE */
							_EquipmentType = (string)prop.Value.ToObject<string>();
							break;
						case 21: /* CONTAINER_NBR */
							_ContainerNumber = (string)prop.Value.ToObject<string>();
							break;
						case 22: /* LAYOUT */
							_Layout = prop.Value.ToObject<Layout?>(ref _Layout);
							break;
						case 23: /* A_AMOUNT */
							_Amount = (decimal?)prop.Value.ToObject<decimal?>();
							break;
						case 24: /* INFO_LINE3 */
							_InfoLine3 = (string)prop.Value.ToObject<string>();
							break;
						case 25: /* INFO_LINE4 */
							_InfoLine4 = (string)prop.Value.ToObject<string>();
							break;
						case 26: /* SERVICE_ADDRESS_INFO */
							_ServiceAdressInfo = (string)prop.Value.ToObject<string>();
							break;
						case 27: /* CONTAINER_DESCR */
							_ContainerDescription = (string)prop.Value.ToObject<string>();
							break;
						case 28: /* PRODUCT_ACTION */
							_ProductAction = (string)prop.Value.ToObject<string>();
							break;
						case 29: /* PRODUCT_MATERIAL_CODE */
							_ProductMaterialCode = (string)prop.Value.ToObject<string>();
							break;
						case 30: /* TRUCK_SCHEDULE_UNIQUE_REFERENCE */
							_TruckScheduleUniqueIdReference = (string)prop.Value.ToObject<string>();
							break;
						case 31: /* DISPOSAL_INTERNAL_EXTERNAL */
							_DisposalInternalExternal = (string)prop.Value.ToObject<string>();
							break;
					}
					// Removal happens whether or not the name matched a case, and that is what
					// makes the loop end.
					prop.Remove();
				}
			}
		}

		private static Dictionary<string, int> _jsonWriteIndex;

		/// <summary>
		/// Writes property name and value pairs only. The caller opens the JSON object beforehand
		/// and closes it afterwards, because a property name is invalid outside an object.
		/// WriteValue writes JSON null for a null nullable number or a null string, so all 32
		/// properties are always present.
		/// </summary>
		void IJsonSerializable.WriteJson(JsonWriter writer)
		{
			writer.WritePropertyName("SEQUENCE_NBR");
			writer.WriteValue(_SequenceNumber);
			writer.WritePropertyName("ACTION_CODE");
			writer.WriteValue(_ActionCode);
			writer.WritePropertyName("MENUSTRING1");
			writer.WriteValue(_MenuString1);
			writer.WritePropertyName("MENUSTRING2");
			writer.WriteValue(_MenuString2);
			writer.WritePropertyName("MENUSTRING3");
			writer.WriteValue(_MenuString3);
			writer.WritePropertyName("MENUICON_OPT");
			// The enum values are written by WriteJson extensions for their nullable types, which
			// mirror the ToObject-by-reference reads in ReadJson. REGISTRATION and LAYOUT below
			// use the same pairing.
			_MenuIconOption.WriteJson(writer);
			writer.WritePropertyName("ROUTE_UNIQUE_REFERENCE");
			writer.WriteValue(_RouteUniqueIdReference);
			writer.WritePropertyName("ORDER_UNIQUE_REFERENCE");
			writer.WriteValue(_OrderUniqueIdReference);
			writer.WritePropertyName("ORDER_LINE_UNIQUE_REFERENCE");
			writer.WriteValue(_OrderLineUniqueIdReference);
			writer.WritePropertyName("NAV2CUSTOMER_CITY_NAME");
			writer.WriteValue(_NavCityName);
			writer.WritePropertyName("NAV2CUSTOMER_ADDRESS");
			writer.WriteValue(_NavAddressName);
			writer.WritePropertyName("NAV2CUSTOMER_X_WAARDE");
			writer.WriteValue(_NavXCoordinate);
			writer.WritePropertyName("NAV2CUSTOMER_Y_WAARDE");
			writer.WriteValue(_NavYCoordinate);
			writer.WritePropertyName("ROUTE_CODE");
			writer.WriteValue(_RouteCode);
			writer.WritePropertyName("ORDER_DESCR");
			writer.WriteValue(_OrderDescription);
			writer.WritePropertyName("INFO_LINE1");
			writer.WriteValue(_InfoLine1);
			writer.WritePropertyName("INFO_LINE2");
			writer.WriteValue(_InfoLine2);
			writer.WritePropertyName("REGISTRATION");
			_Registration.WriteJson(writer);
			writer.WritePropertyName("PRODUCT_DESCR");
			writer.WriteValue(_ProductDescription);
			writer.WritePropertyName("PRODUCT_SYN_DESCR");
			writer.WriteValue(_ProductSynDescription);
			writer.WritePropertyName("EQUIPMENT_TYPE");
			writer.WriteValue(_EquipmentType);
			writer.WritePropertyName("CONTAINER_NBR");
			writer.WriteValue(_ContainerNumber);
			writer.WritePropertyName("LAYOUT");
			_Layout.WriteJson(writer);
			writer.WritePropertyName("A_AMOUNT");
			// The nullable decimal overload writes the amount as a JSON number, or as null when
			// the field has no value.
			writer.WriteValue(_Amount);
			writer.WritePropertyName("INFO_LINE3");
			writer.WriteValue(_InfoLine3);
			writer.WritePropertyName("INFO_LINE4");
			writer.WriteValue(_InfoLine4);
			writer.WritePropertyName("SERVICE_ADDRESS_INFO");
			writer.WriteValue(_ServiceAdressInfo);
			writer.WritePropertyName("CONTAINER_DESCR");
			writer.WriteValue(_ContainerDescription);
			writer.WritePropertyName("PRODUCT_ACTION");
			writer.WriteValue(_ProductAction);
			writer.WritePropertyName("PRODUCT_MATERIAL_CODE");
			writer.WriteValue(_ProductMaterialCode);
			writer.WritePropertyName("TRUCK_SCHEDULE_UNIQUE_REFERENCE");
			writer.WriteValue(_TruckScheduleUniqueIdReference);
			writer.WritePropertyName("DISPOSAL_INTERNAL_EXTERNAL");
			// Property order here follows the index table from 0 to 31. ReadJson looks each name
			// up, so it does not depend on this order.
			writer.WriteValue(_DisposalInternalExternal);
		}
	}
}
