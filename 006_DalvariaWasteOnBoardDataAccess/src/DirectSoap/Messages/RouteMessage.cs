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
		/// IXmlSerializable reference, not on the class itself.
		/// </summary>
		/// <summary>
		/// The fields travel as attributes of the message element, named as in the order message
		/// (OrderMessage) where the two share a field.
		/// </summary>
		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			StartRead(reader, false);
			SequenceNumber = reader.ReadNullableIntAttribute("SEQUENCE-NR");
			ActionCode = reader.ReadNullableIntAttribute("ACTION-CODE");
			MenuString1 = reader.ReadStringAttribute("MENU-STRING1");
			MenuString2 = reader.ReadStringAttribute("MENU-STRING2");
			MenuString3 = reader.ReadStringAttribute("MENU-STRING3");
			MenuIconOption = reader.ReadNullableEnum<MenuIconOption>("MENU-ICON-OPTION");
			RouteUniqueIdReference = reader.ReadNullableIntAttribute("ROUTE_UNIQUE_ID");
			InfoLine1 = reader.ReadStringAttribute("INFO_LINE_1");
			InfoLine2 = reader.ReadStringAttribute("INFO_LINE_2");
			RouteCode = reader.ReadStringAttribute("ROUTE_CODE");
			RouteDescription = reader.ReadStringAttribute("ROUTE_DESCRIPTION");
			WasteFlowNumber = reader.ReadStringAttribute("WASTE_FLOW_NR");
			WasteDescription = reader.ReadStringAttribute("WASTE_DESCRIPTION");
			DisposalSite = reader.ReadStringAttribute("DISPOSAL_SITE");
			DisposalSiteAddress = reader.ReadStringAttribute("DISPOSAL_SITE_ADDRESS");
			DisposalSiteCity = reader.ReadStringAttribute("DISPOSAL_SITE_CITY");
			NumberOfOrders = reader.ReadNullableIntAttribute("NUMBER_OF_ORDERS");
			Layout = reader.ReadNullableEnum<Layout>("LAYOUT");
			TruckScheduleUniqueIdReference = reader.ReadStringAttribute("truckscheduleuniqueid");
			PreDrivenRouteUniqueIdReference = reader.ReadNullableIntAttribute("PREDRIVEN_ROUTE_UNIQUE_ID");
			DisposalInternalExternal = reader.ReadStringAttribute("DISPOSAL_INTERNAL_EXTERNAL");
			GuidedRouteCode = reader.ReadStringAttribute("GUIDED_ROUTE_CODE");
			StartCoordX = reader.ReadNullableIntAttribute("START_COORD_X");
			StartCoordY = reader.ReadNullableIntAttribute("START_COORD_Y");
			EndCoordX = reader.ReadNullableIntAttribute("END_COORD_X");
			EndCoordY = reader.ReadNullableIntAttribute("END_COORD_Y");
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			StartWrite(writer);
			writer.WriteAttribute("SEQUENCE-NR", SequenceNumber);
			writer.WriteAttribute("ACTION-CODE", ActionCode);
			writer.WriteAttribute("MENU-STRING1", MenuString1);
			writer.WriteAttribute("MENU-STRING2", MenuString2);
			writer.WriteAttribute("MENU-STRING3", MenuString3);
			writer.WriteAttribute("MENU-ICON-OPTION", MenuIconOption);
			writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
			writer.WriteAttribute("INFO_LINE_1", InfoLine1);
			writer.WriteAttribute("INFO_LINE_2", InfoLine2);
			writer.WriteAttribute("ROUTE_CODE", RouteCode);
			writer.WriteAttribute("ROUTE_DESCRIPTION", RouteDescription);
			writer.WriteAttribute("WASTE_FLOW_NR", WasteFlowNumber);
			writer.WriteAttribute("WASTE_DESCRIPTION", WasteDescription);
			writer.WriteAttribute("DISPOSAL_SITE", DisposalSite);
			writer.WriteAttribute("DISPOSAL_SITE_ADDRESS", DisposalSiteAddress);
			writer.WriteAttribute("DISPOSAL_SITE_CITY", DisposalSiteCity);
			writer.WriteAttribute("NUMBER_OF_ORDERS", NumberOfOrders);
			writer.WriteAttribute("LAYOUT", Layout);
			writer.WriteAttribute("truckscheduleuniqueid", TruckScheduleUniqueIdReference);
			writer.WriteAttribute("PREDRIVEN_ROUTE_UNIQUE_ID", PreDrivenRouteUniqueIdReference);
			writer.WriteAttribute("DISPOSAL_INTERNAL_EXTERNAL", DisposalInternalExternal);
			writer.WriteAttribute("GUIDED_ROUTE_CODE", GuidedRouteCode);
			writer.WriteAttribute("START_COORD_X", StartCoordX);
			writer.WriteAttribute("START_COORD_Y", StartCoordY);
			writer.WriteAttribute("END_COORD_X", EndCoordX);
			writer.WriteAttribute("END_COORD_Y", EndCoordY);
		}

		#endregion


		#region IJsonSerializable implementation

		/// <summary>
		/// Explicit IJsonSerializable implementation, so it can only be called through the
		/// interface.
		/// </summary>
		void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
		{
		}

		void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
		{
		}

		#endregion
	}
}
