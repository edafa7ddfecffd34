/*
 * Carries a driver going off shift, with position, odometer reading, route reference, off time and
 * driver identifiers. WriteXml calls StartWrite and then puts each field on the message element
 * itself as an attribute through WriteAttribute, in declaration order, so the message has no child
 * elements.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// Number 110 as a Query. The interfaces it implements let callers handle it as a route-linked,
	/// driver-sequenced and coordinate-carrying message.
	/// </summary>
	[DcsMessage(110, DcsMessageType.Query)]
	[XmlRoot("DCS_MESSAGE")]
	[Serializable]
	public class ShiftPersonOffMessage : DcsMessage, IHasRouteUniqueIdReference, IHasDriverSequence, ICoordinateMessage, IXmlSerializable, IJsonSerializable, IDcsMessage
	{
#region Properties

		/// <summary>
		/// XCoord, YCoord and OdoMeter go out under the same attribute names, XCOORD, YCOORD and
		/// ODOMETER, in ShiftPersonOnMessage, SignatureMessage and StartBreakAtHomeMessage.
		/// </summary>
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

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? _offTime;
		// OffTime
		public DateTime? OffTime
		{
			get { return _offTime; } set { _offTime = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _driverSequence;
		// DriverSequence
		public int? DriverSequence
		{
			get { return _driverSequence; } set { _driverSequence = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _driverNumber;
		// DriverNumber
		public string DriverNumber
		{
			get { return _driverNumber; } set { _driverNumber = value; }
		}

		#endregion


		#region IXmlSerializable implementation

		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			StartWrite(writer);
			// Attributes must be written after StartWrite opens the message element. The route
			// reference travels as ROUTE_UNIQUE_ID here, not as the ROUTE_UNIQUE_REFERENCE element
			// that RouteMessage uses.
			writer.WriteAttribute("XCOORD", XCoord);
			writer.WriteAttribute("YCOORD", YCoord);
			writer.WriteAttribute("ODOMETER", OdoMeter);
			writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
			// OffTime is handed over as DateTime?, so its text form is chosen inside
			// WriteAttribute and not in this class.
			writer.WriteAttribute("OFF_TIME", OffTime);
			writer.WriteAttribute("DRIVER_SEQUENCE", DriverSequence);
			// DriverNumber is a string, while DriverSequence is an int?, so the two are passed to
			// different WriteAttribute overloads.
			writer.WriteAttribute("DRIVER_NUMBER", DriverNumber);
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
