/*
 * Carries a device report that a gully was not cleaned, and writes it as XML attributes of a
 * DCS_MESSAGE element. Every value is nullable, so any of them can stay unset: an integer X/Y
 * position, an odometer reading, route, order and order-line references, a time, and up to five
 * remarks, each a number plus a text. Callers fill the properties, and XmlSerializer then calls
 * WriteXml, which runs StartWrite and then writes the attributes in one fixed order. The
 * DcsMessage attribute tags the class with its message code and marks it as a query.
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
	/// <see cref="DcsMessage" /> to send from the device to DCS: Gully not cleaned.
	/// </summary>
	[XmlRoot("DCS_MESSAGE")]
	[DcsMessage(MessageCode.GullyNotCleaned, DcsMessageType.Query)]
	[Serializable]
	public class GullyNotCleanedMessage : DcsMessage, IXmlSerializable, IJsonSerializable, IGullyMessage
	{
		#region Private Fields

		/// <summary>
		/// Hiding each backing field from the debugger leaves only the matching property in watch
		/// windows, so each value shows once.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _xCoord;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _yCoord;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _odoMeter;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _orderUniqueIdReference;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _orderLineUniqueIdReference;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _remarkNumber1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _remark1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _remarkNumber2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _remarkNumber3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _remarkNumber4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _remarkNumber5;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _remark2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _remark3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _remark4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _remark5;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? _time;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _routeUniqueIdReference;

		private static Dictionary<string, int> _remarkNumbers;
		private static Dictionary<string, int> _jsonRemarkNumbers;

		#endregion

		#region Public Properties

		/// <summary>
		/// The position is held as whole numbers, not as double latitude and longitude like the
		/// Coordinate type.
		/// </summary>
		public int? XCoord
		{
			get { return _xCoord; } set { _xCoord = value; }
		}

		public int? YCoord
		{
			get { return _yCoord; } set { _yCoord = value; }
		}

		public int? OdoMeter
		{
			get { return _odoMeter; } set { _odoMeter = value; }
		}

		public int? OrderUniqueIdReference
		{
			get { return _orderUniqueIdReference; } set { _orderUniqueIdReference = value; }
		}

		public int? OrderLineUniqueIdReference
		{
			get { return _orderLineUniqueIdReference; } set { _orderLineUniqueIdReference = value; }
		}

		/// <summary>
		/// Remarks come in five slots, each split into a number and a text that are set
		/// independently; either part may be null, and WriteAttribute receives it as is.
		/// </summary>
		public int? RemarkNumber1
		{
			get { return _remarkNumber1; } set { _remarkNumber1 = value; }
		}

		public string Remark1
		{
			get { return _remark1; } set { _remark1 = value; }
		}

		public int? RemarkNumber2
		{
			get { return _remarkNumber2; } set { _remarkNumber2 = value; }
		}

		public int? RemarkNumber3
		{
			get { return _remarkNumber3; } set { _remarkNumber3 = value; }
		}

		public int? RemarkNumber4
		{
			get { return _remarkNumber4; } set { _remarkNumber4 = value; }
		}

		public int? RemarkNumber5
		{
			get { return _remarkNumber5; } set { _remarkNumber5 = value; }
		}

		public string Remark2
		{
			get { return _remark2; } set { _remark2 = value; }
		}

		public string Remark3
		{
			get { return _remark3; } set { _remark3 = value; }
		}

		public string Remark4
		{
			get { return _remark4; } set { _remark4 = value; }
		}

		public string Remark5
		{
			get { return _remark5; } set { _remark5 = value; }
		}

		public DateTime? Time
		{
			get { return _time; } set { _time = value; }
		}

		public int? RouteUniqueIdReference
		{
			get { return _routeUniqueIdReference; } set { _routeUniqueIdReference = value; }
		}

		#endregion

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
		}

		/// <summary>
		/// StartWrite must come first: XmlWriter accepts attributes only while an element's start
		/// tag is still open, so writing any content before these calls would make the attribute
		/// writes fail.
		/// </summary>
		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			StartWrite(writer);
			writer.WriteAttribute("XCOORD", XCoord);
			writer.WriteAttribute("YCOORD", YCoord);
			writer.WriteAttribute("ODOMETER", OdoMeter);
			// The attribute order is set here, not by declaration order: the route reference comes
			// before the order and order-line references even though its property is declared
			// last.
			writer.WriteAttribute("ROUTE_UNIQUE_ID", RouteUniqueIdReference);
			writer.WriteAttribute("ORDER_UNIQUE_ID", OrderUniqueIdReference);
			writer.WriteAttribute("ORDER_LINE_UNIQUE_ID", OrderLineUniqueIdReference);
			writer.WriteAttribute("TIME", Time);
			// Each remark number is written directly before its own text, giving the pairs 1 to 5
			// in sequence.
			writer.WriteAttribute("REMARK_NUMBER1", RemarkNumber1);
			writer.WriteAttribute("REMARK1", Remark1);
			writer.WriteAttribute("REMARK_NUMBER2", RemarkNumber2);
			writer.WriteAttribute("REMARK2", Remark2);
			writer.WriteAttribute("REMARK_NUMBER3", RemarkNumber3);
			writer.WriteAttribute("REMARK3", Remark3);
			writer.WriteAttribute("REMARK_NUMBER4", RemarkNumber4);
			writer.WriteAttribute("REMARK4", Remark4);
			writer.WriteAttribute("REMARK_NUMBER5", RemarkNumber5);
			writer.WriteAttribute("REMARK5", Remark5);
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
