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
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _actionCode;
		// ActionCode
		public int? ActionCode
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _menuString1;
		// MenuString1
		public string MenuString1
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _menuString2;
		// MenuString2
		public string MenuString2
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _menuString3;
		// MenuString3
		public string MenuString3
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private MenuIconOption? _menuIconOption;
		// MenuIconOption
		public MenuIconOption? MenuIconOption
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _routeUniqueId;
		// RouteUniqueId
		public int? RouteUniqueIdReference
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _infoLine1;
		// InfoLine1
		public string InfoLine1
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _infoLine2;
		// InfoLine2
		public string InfoLine2
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _routeCode;
		// RouteCode
		public string RouteCode
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _routeDescription;
		// RouteDescription
		public string RouteDescription
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _wasteFlowNumber;
		// WasteFlowNumber
		public string WasteFlowNumber
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _wasteDescription;
		// WasteDescription
		public string WasteDescription
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _disposalSite;
		// DisposalSite
		public string DisposalSite
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _disposalSiteAddress;
		// DisposalSiteAddress
		public string DisposalSiteAddress
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _disposalSiteCity;
		// DisposalSiteCity
		public string DisposalSiteCity
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _numberOfOrders;
		// NumberOfOrders
		public int? NumberOfOrders
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Layout? _layout;
		// Layout
		public Layout? Layout
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _truckScheduleUniqueId;
		// TruckScheduleUniqueId
		public string TruckScheduleUniqueIdReference
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _preDrivenRouteUniqueId;
		// PreDrivenRouteUniqueId
		public int? PreDrivenRouteUniqueIdReference
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _disposalInternalExternal;
		// DisposalInternalExternal
		public string DisposalInternalExternal
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _guidedRouteCode;
		// GuidedRouteCode
		public string GuidedRouteCode
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _startCoordY;
		// StartCoordY
		public int? StartCoordY
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _startCoordX;
		// StartCoordX
		public int? StartCoordX
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _endCoordY;
		// EndCoordY
		public int? EndCoordY
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _endCoordX;
		// EndCoordX
		public int? EndCoordX
		{
			set { }
		}

		#endregion


		#region IXmlSerializable implementation

		/// <summary>
		/// Explicit interface implementation, so these methods can only be called through an
		/// IXmlSerializable reference, not on the class itself.
		/// </summary>
		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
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
