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
	/// <see cref="DcsMessage" /> to send from the device to DCS: Gully cleaned.
	/// </summary>
	[XmlRoot("DCS_MESSAGE")]
	[DcsMessage(MessageCode.GullyCleaned, DcsMessageType.Query)]
	[Serializable]
	public class GullyCleanedMessage : DcsMessage, IXmlSerializable, IJsonSerializable, IGullyMessage
	{
		#region Private Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _odoMeter;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _orderLineUniqueIdReference;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _orderUniqueIdReference;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _remark1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _remark2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _remark3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _remark4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _remark5;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _remarkNumber1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _remarkNumber2;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _remarkNumber3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _remarkNumber4;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _remarkNumber5;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _routeUniqueIdReference;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? _time;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _xCoord;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _yCoord;


		/// <summary>
		/// Static lookups shared by all instances; separate tables for XML and JSON names.
		/// </summary>
		private static Dictionary<string, int> _remarkNumbers;
		private static Dictionary<string, int> _jsonRemarkNumbers;

		#endregion

		#region Public Properties

		public int? OdoMeter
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

		public int? OrderUniqueIdReference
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

		/// <summary>
		/// RemarkNumberN is paired with RemarkN; the five pairs are independent and each may be
		/// null.
		/// </summary>
		public int? RemarkNumber1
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

		public int? RouteUniqueIdReference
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

		public int? YCoord
		{
			set
			{
			}
		}

		public int? XCoord
		{
			set
			{
			}
		}

		#endregion

		/// <summary>
		/// Reached only through IXmlSerializable, under the DCS_MESSAGE root named on the class.
		/// </summary>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
		}

		#region IJsonSerializable

		/// <summary>
		/// Must cover the same fields as the XML path so both wire formats carry the same message.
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
