/*
 * Holds the fields of a route as nullable properties and converts them to and from XML child
 * elements of the message element. ReadXml first calls StartRead and skips the whole element when
 * it returns true; otherwise it walks the children, assigns each known name to its property and
 * skips any other child. WriteXml calls StartWrite and then writes one element per property in a
 * fixed order. ReadJson hands the reader unchanged to ReadJsonFields, so no JSON field names are
 * matched in this class.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// Message number 7 with type Command identifies this message. Every class here uses the same
	/// XML root name DCS_MESSAGE, so the root element alone cannot tell message types apart.
	/// </summary>
	[DcsMessage(7, DcsMessageType.Command)]
	[XmlRoot("DCS_MESSAGE")]
	[Serializable]
	public class RouteMessage : DcsMessage, IHasRouteUniqueIdReference, IHasWasteFlowNumber, IXmlSerializable, IJsonSerializable, IDcsMessage
	{
#region Properties

		/// <summary>
		/// Backing fields are hidden from the debugger so that only the public properties are
		/// shown.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _sequenceNumber;
		// SequenceNumber
		public int? SequenceNumber
		{
			get { return _sequenceNumber; } set { _sequenceNumber = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _actionCode;
		// ActionCode
		public int? ActionCode
		{
			get { return _actionCode; } set { _actionCode = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _menuString1;
		// MenuString1
		public string MenuString1
		{
			get { return _menuString1; } set { _menuString1 = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _menuString2;
		// MenuString2
		public string MenuString2
		{
			get { return _menuString2; } set { _menuString2 = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _menuString3;
		// MenuString3
		public string MenuString3
		{
			get { return _menuString3; } set { _menuString3 = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private MenuIconOption? _menuIconOption;
		// MenuIconOption
		public MenuIconOption? MenuIconOption
		{
			get { return _menuIconOption; } set { _menuIconOption = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _routeUniqueId;
		// RouteUniqueId
		public int? RouteUniqueIdReference
		{
			// On the wire this property is the ROUTE_UNIQUE_REFERENCE element, while the
			// attribute-based messages in this namespace write their property of the same name as
			// ROUTE_UNIQUE_ID.
			get { return _routeUniqueId; } set { _routeUniqueId = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _infoLine1;
		// InfoLine1
		public string InfoLine1
		{
			get { return _infoLine1; } set { _infoLine1 = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _infoLine2;
		// InfoLine2
		public string InfoLine2
		{
			get { return _infoLine2; } set { _infoLine2 = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _routeCode;
		// RouteCode
		public string RouteCode
		{
			get { return _routeCode; } set { _routeCode = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _routeDescription;
		// RouteDescription
		public string RouteDescription
		{
			get { return _routeDescription; } set { _routeDescription = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _wasteFlowNumber;
		// WasteFlowNumber
		public string WasteFlowNumber
		{
			get { return _wasteFlowNumber; } set { _wasteFlowNumber = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _wasteDescription;
		// WasteDescription
		public string WasteDescription
		{
			get { return _wasteDescription; } set { _wasteDescription = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _disposalSite;
		// DisposalSite
		public string DisposalSite
		{
			get { return _disposalSite; } set { _disposalSite = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _disposalSiteAddress;
		// DisposalSiteAddress
		public string DisposalSiteAddress
		{
			get { return _disposalSiteAddress; } set { _disposalSiteAddress = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _disposalSiteCity;
		// DisposalSiteCity
		public string DisposalSiteCity
		{
			get { return _disposalSiteCity; } set { _disposalSiteCity = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _numberOfOrders;
		// NumberOfOrders
		public int? NumberOfOrders
		{
			get { return _numberOfOrders; } set { _numberOfOrders = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Layout? _layout;
		// Layout
		public Layout? Layout
		{
			get { return _layout; } set { _layout = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _truckScheduleUniqueId;
		// TruckScheduleUniqueId
		public string TruckScheduleUniqueIdReference
		{
			// Unlike the other references here, this one is a string, so it is read as raw text
			// and no number parsing takes place.
			get { return _truckScheduleUniqueId; } set { _truckScheduleUniqueId = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _preDrivenRouteUniqueId;
		// PreDrivenRouteUniqueId
		public int? PreDrivenRouteUniqueIdReference
		{
			get { return _preDrivenRouteUniqueId; } set { _preDrivenRouteUniqueId = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _disposalInternalExternal;
		// DisposalInternalExternal
		public string DisposalInternalExternal
		{
			get { return _disposalInternalExternal; } set { _disposalInternalExternal = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _guidedRouteCode;
		// GuidedRouteCode
		public string GuidedRouteCode
		{
			get { return _guidedRouteCode; } set { _guidedRouteCode = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _startCoordY;
		// StartCoordY
		public int? StartCoordY
		{
			get { return _startCoordY; } set { _startCoordY = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _startCoordX;
		// StartCoordX
		public int? StartCoordX
		{
			get { return _startCoordX; } set { _startCoordX = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _endCoordY;
		// EndCoordY
		public int? EndCoordY
		{
			get { return _endCoordY; } set { _endCoordY = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _endCoordX;
		// EndCoordX
		public int? EndCoordX
		{
			get { return _endCoordX; } set { _endCoordX = value; }
		}

		#endregion


		#region IXmlSerializable implementation

		/// <summary>
		/// Explicit interface implementation, so these methods can only be called through an
		/// IXmlSerializable reference, not on the class itself. The fields travel as child elements
		/// of the message element, as in the order line message (OrderLineMessage), under the same
		/// names where the two share a field.
		/// </summary>
		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			// When StartRead returns true, Skip consumes the element and everything inside it, and
			// every property keeps the value it had before the call.
			if (StartRead(reader, false))
			{
				reader.Skip();
				return;
			}
			// Consumes the message start tag so that the loop below starts on the first child.
			reader.ReadStartElement();
			// MoveToContent passes over whitespace, comments and processing instructions. The loop
			// runs while the reader is on a child element and stops when it reaches the closing
			// tag of the message element.
			while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
			{
				// Matching is on LocalName, so a prefixed child such as p:ROUTE_CODE still fills
				// RouteCode, whereas the shift messages match on Name and would skip it. Children
				// may come in any order. A repeated child overwrites the earlier value, and an
				// absent child leaves its property as it was.
				switch (reader.LocalName)
				{
					case "SEQUENCE_NBR": SequenceNumber = reader.ReadNullableElementContentAsInt(); break;
					case "ACTION_CODE": ActionCode = reader.ReadNullableElementContentAsInt(); break;
					// ReadElementContentAsString returns an empty string for an empty element such
					// as <MENUSTRING1/>, so the property becomes empty rather than null.
					case "MENUSTRING1": MenuString1 = reader.ReadElementContentAsString(); break;
					case "MENUSTRING2": MenuString2 = reader.ReadElementContentAsString(); break;
					case "MENUSTRING3": MenuString3 = reader.ReadElementContentAsString(); break;
					// The int? is cast straight to the enum, so null stays null. An integer that
					// matches no member, for example 99, is stored as it is and raises no error.
					case "MENUICON_OPT": MenuIconOption = (MenuIconOption?)reader.ReadNullableElementContentAsInt(); break;
					case "ROUTE_UNIQUE_REFERENCE": RouteUniqueIdReference = reader.ReadNullableElementContentAsInt(); break;
					case "INFO_LINE1": InfoLine1 = reader.ReadElementContentAsString(); break;
					case "INFO_LINE2": InfoLine2 = reader.ReadElementContentAsString(); break;
					case "ROUTE_CODE": RouteCode = reader.ReadElementContentAsString(); break;
					case "ROUTE_DESCR": RouteDescription = reader.ReadElementContentAsString(); break;
					case "WASTE_FLOW_NR": WasteFlowNumber = reader.ReadElementContentAsString(); break;
					case "WASTE_DESCRIPTION": WasteDescription = reader.ReadElementContentAsString(); break;
					case "DISPOSAL_SITE": DisposalSite = reader.ReadElementContentAsString(); break;
					case "DISPOSAL_SITE_ADDRESS": DisposalSiteAddress = reader.ReadElementContentAsString(); break;
					case "DISPOSAL_SITE_CITY": DisposalSiteCity = reader.ReadElementContentAsString(); break;
					case "NUMBER_OF_ORDERS": NumberOfOrders = reader.ReadNullableElementContentAsInt(); break;
					// Layout uses the same unchecked cast as MENUICON_OPT.
					case "LAYOUT": Layout = (Layout?)reader.ReadNullableElementContentAsInt(); break;
					case "TRUCK_SCHEDULE_UNIQUE_REFERENCE": TruckScheduleUniqueIdReference = reader.ReadElementContentAsString(); break;
					case "PREDRIVEN_ROUTE_UNIQUE_REFERENCE": PreDrivenRouteUniqueIdReference = reader.ReadNullableElementContentAsInt(); break;
					case "DISPOSAL_INTERNAL_EXTERNAL": DisposalInternalExternal = reader.ReadElementContentAsString(); break;
					case "GUIDED_ROUTE_CODE": GuidedRouteCode = reader.ReadElementContentAsString(); break;
					case "START_COORD_X": StartCoordX = reader.ReadNullableElementContentAsInt(); break;
					case "START_COORD_Y": StartCoordY = reader.ReadNullableElementContentAsInt(); break;
					case "END_COORD_X": EndCoordX = reader.ReadNullableElementContentAsInt(); break;
					case "END_COORD_Y": EndCoordY = reader.ReadNullableElementContentAsInt(); break;
					// An unexpected child is skipped together with its whole subtree, so it
					// neither stops the loop nor changes any property.
					default: reader.Skip(); break;
				}
			}
			// Consumes the closing tag, so the reader ends past this message, as the
			// IXmlSerializable contract requires of ReadXml.
			reader.ReadEndElement();
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			// StartWrite has to stay first: XmlWriter accepts attributes on the message element
			// only until the first child element has been written.
			StartWrite(writer);
			// The element names must match the case labels in ReadXml exactly for a value to
			// survive a round trip. The write order need not match the reader, because ReadXml
			// accepts children in any order.
			WriteXmlElement(writer, "SEQUENCE_NBR", SequenceNumber);
			WriteXmlElement(writer, "ACTION_CODE", ActionCode);
			WriteXmlElement(writer, "MENUSTRING1", MenuString1);
			WriteXmlElement(writer, "MENUSTRING2", MenuString2);
			WriteXmlElement(writer, "MENUSTRING3", MenuString3);
			WriteXmlElement(writer, "MENUICON_OPT", MenuIconOption);
			WriteXmlElement(writer, "ROUTE_UNIQUE_REFERENCE", RouteUniqueIdReference);
			WriteXmlElement(writer, "INFO_LINE1", InfoLine1);
			WriteXmlElement(writer, "INFO_LINE2", InfoLine2);
			WriteXmlElement(writer, "ROUTE_CODE", RouteCode);
			WriteXmlElement(writer, "ROUTE_DESCR", RouteDescription);
			WriteXmlElement(writer, "WASTE_FLOW_NR", WasteFlowNumber);
			WriteXmlElement(writer, "WASTE_DESCRIPTION", WasteDescription);
			WriteXmlElement(writer, "DISPOSAL_SITE", DisposalSite);
			WriteXmlElement(writer, "DISPOSAL_SITE_ADDRESS", DisposalSiteAddress);
			WriteXmlElement(writer, "DISPOSAL_SITE_CITY", DisposalSiteCity);
			WriteXmlElement(writer, "NUMBER_OF_ORDERS", NumberOfOrders);
			WriteXmlElement(writer, "LAYOUT", Layout);
			WriteXmlElement(writer, "TRUCK_SCHEDULE_UNIQUE_REFERENCE", TruckScheduleUniqueIdReference);
			WriteXmlElement(writer, "PREDRIVEN_ROUTE_UNIQUE_REFERENCE", PreDrivenRouteUniqueIdReference);
			WriteXmlElement(writer, "DISPOSAL_INTERNAL_EXTERNAL", DisposalInternalExternal);
			WriteXmlElement(writer, "GUIDED_ROUTE_CODE", GuidedRouteCode);
			// X is written before Y here, which is the reverse of the order in which the
			// properties are declared.
			WriteXmlElement(writer, "START_COORD_X", StartCoordX);
			WriteXmlElement(writer, "START_COORD_Y", StartCoordY);
			WriteXmlElement(writer, "END_COORD_X", EndCoordX);
			WriteXmlElement(writer, "END_COORD_Y", EndCoordY);
		}

		#endregion


		#region IJsonSerializable implementation

		/// <summary>
		/// Explicit IJsonSerializable implementation, so it can only be called through the
		/// interface.
		/// </summary>
		void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
		{
			// The reader is passed on as it is; which properties get filled depends on
			// ReadJsonFields.
			ReadJsonFields(reader);
		}

		void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
		{
		}

		#endregion
	}
}
