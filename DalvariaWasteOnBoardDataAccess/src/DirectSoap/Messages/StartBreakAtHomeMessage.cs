/*
 * Carries the start of a break at home, with position, odometer reading, route and order
 * references, and start time. WriteXml calls StartWrite and then writes every field as an
 * attribute of the message element, in declaration order. IStartMessage and IStartEndMessage let
 * it be grouped with the other start and end messages, and ICoordinateMessage lets it be grouped
 * with the other messages that carry a position.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// Number 132 as a Query. IStartMessage and IStartEndMessage let it be handled together with
	/// the other start and end events.
	/// </summary>
	[XmlRoot("DCS_MESSAGE")]
	[DcsMessage(132, DcsMessageType.Query)]
	[Serializable]
	public class StartBreakAtHomeMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IXmlSerializable, IJsonSerializable, IStartEndMessage, ICoordinateMessage, IDcsMessage
	{
		#region Properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _xCoord;
		// XCoord
		public int? XCoord
		{
			get { return _xCoord; } set { _xCoord = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _yCoord;
		// YCoord
		public int? YCoord
		{
			get { return _yCoord; } set { _yCoord = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _odoMeter;
		// OdoMeter
		public int? OdoMeter
		{
			get { return _odoMeter; } set { _odoMeter = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _routeUniqueId;
		// RouteUniqueId
		public int? RouteUniqueIdReference
		{
			get { return _routeUniqueId; } set { _routeUniqueId = value; }
		}

		/// <summary>
		/// The order reference goes out as ORDER_UNIQUE_ID, the same attribute name that
		/// SignatureMessage uses.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _orderUniqueId;
		// OrderUniqueId
		public int? OrderUniqueIdReference
		{
			get { return _orderUniqueId; } set { _orderUniqueId = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? _startTime;
		// StartTime
		public DateTime? StartTime
		{
			get { return _startTime; } set { _startTime = value; }
		}

		#endregion


		#region IXmlSerializable implementation

		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			// StartWrite must come before the attributes, because XmlWriter accepts attributes
			// only while the message element is still open and has no content.
			StartWrite(writer);
			writer.WriteAttribute("XCOORD", XCoord);
			writer.WriteAttribute("YCOORD", YCoord);
			writer.WriteAttribute("ODOMETER", OdoMeter);
			writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
			writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
			// START_TIME is the only time field written here. Unlike the shift messages, this
			// message carries no driver fields.
			writer.WriteAttribute("START_TIME", StartTime);
		}

		#endregion


		#region IJsonSerializable implementation

		void IJsonSerializable.ReadJson(Newtonsoft.Json.JsonReader reader)
		{
		}

		void IJsonSerializable.WriteJson(Newtonsoft.Json.JsonWriter writer)
		{
		}

		#endregion
	}
}
