/*
 * Carries a signature taken on a route, with position, odometer reading, route and order
 * references, signature time, signer name and remarks. WriteXml calls StartWrite and then writes
 * every field as an attribute of the message element, in declaration order. ReadXml passes the
 * reader to a ReadXml member found by its simple name.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// Number 116 as a Query. Through IHasRemarks it exposes Remarks, alongside the route reference
	/// and coordinates.
	/// </summary>
	[DcsMessage(116, DcsMessageType.Query)]
	[XmlRoot("DCS_MESSAGE")]
	[Serializable]
	public class SignatureMessage : DcsMessage, IHasRouteUniqueIdReference, IHasRemarks, ICoordinateMessage, IXmlSerializable, IJsonSerializable, IDcsMessage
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

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _orderUniqueId;
		// OrderUniqueId
		public int? OrderUniqueIdReference
		{
			get { return _orderUniqueId; } set { _orderUniqueId = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? _signatureTime;
		// SignatureTime
		public DateTime? SignatureTime
		{
			get { return _signatureTime; } set { _signatureTime = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _signatureName;
		// SignatureName
		public string SignatureName
		{
			get { return _signatureName; } set { _signatureName = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _remarks;
		// Remarks
		public string Remarks
		{
			get { return _remarks; } set { _remarks = value; }
		}

		#endregion


		#region IXmlSerializable implementation

		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			// An explicit interface member cannot be called by its simple name, so this call
			// reaches a different ReadXml member and does not recurse into itself.
			ReadXml(reader);
		}

		/// <summary>
		/// The fields travel as attributes of the message element; the remarks hold the drawn strokes.
		/// </summary>
		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			StartWrite(writer);
			// Each attribute name here is distinct, as XmlWriter requires on one element.
			// ORDER_UNIQUE_ID is what sets this message apart from the shift messages, which carry
			// no order reference.
			writer.WriteAttribute("XCOORD", XCoord);
			writer.WriteAttribute("YCOORD", YCoord);
			writer.WriteAttribute("ODOMETER", OdoMeter);
			writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
			writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
			writer.WriteAttribute("SIGNATURE_TIME", SignatureTime);
			writer.WriteAttribute("SIGNATURE_NAME", SignatureName);
			// Remarks is written last, after SIGNATURE_NAME, and uses the same string overload of
			// WriteAttribute as the name.
			writer.WriteAttribute("REMARKS", Remarks);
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
