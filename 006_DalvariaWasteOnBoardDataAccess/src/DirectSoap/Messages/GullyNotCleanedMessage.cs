using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

using Newtonsoft.Json;

using Dalvaria.WasteOnBoard.DataAccess.Interfaces;
using Dalvaria.WasteOnBoard.DataAccess.Misc;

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
		/// Nullable fields let a message tell "not given" apart from zero when it is read or
		/// written.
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

		/// <summary>
		/// Static, so one lookup per field name is shared by every message of this type, for XML
		/// and for JSON.
		/// </summary>
		private static Dictionary<string, int> _remarkNumbers;
		private static Dictionary<string, int> _jsonRemarkNumbers;

		#endregion

		#region Public Properties

		public int? XCoord
		{
			set
			{
			}
		}

		public int? YCoord
		{
			set
			{
			}
		}

		public int? OdoMeter
		{
			set
			{
			}
		}

		public int? OrderUniqueIdReference
		{
			set
			{
			}
		}

		public int? OrderLineUniqueIdReference
		{
			set
			{
			}
		}

		/// <summary>
		/// Remark numbers and remark texts come in five pairs; RemarkNumberN goes with RemarkN.
		/// </summary>
		public int? RemarkNumber1
		{
			set
			{
			}
		}

		public string Remark1
		{
			set
			{
			}
		}

		public int? RemarkNumber2
		{
			set
			{
			}
		}

		public int? RemarkNumber3
		{
			set
			{
			}
		}

		public int? RemarkNumber4
		{
			set
			{
			}
		}

		public int? RemarkNumber5
		{
			set
			{
			}
		}

		public string Remark2
		{
			set
			{
			}
		}

		public string Remark3
		{
			set
			{
			}
		}

		public string Remark4
		{
			set
			{
			}
		}

		public string Remark5
		{
			set
			{
			}
		}

		public DateTime? Time
		{
			set
			{
			}
		}

		public int? RouteUniqueIdReference
		{
			set
			{
			}
		}

		#endregion

		/// <summary>
		/// Explicit implementation, so the XML form is reached only through IXmlSerializable, with
		/// DCS_MESSAGE as the root element.
		/// </summary>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
		}

		#region IJsonSerializable

		/// <summary>
		/// JSON form of the same message; keep its fields in step with the XML reader and writer.
		/// </summary>
		void IJsonSerializable.ReadJson(JsonReader reader)
		{
		}

		void IJsonSerializable.WriteJson(JsonWriter writer)
		{
		}

		#endregion
	}
}
