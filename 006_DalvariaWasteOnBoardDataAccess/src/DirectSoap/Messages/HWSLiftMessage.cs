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
	/// <see cref="DcsMessage" /> to send from the device to DCS: Lift information.
	/// </summary>
	[XmlRoot("DCS_MESSAGE")]
	[DcsMessage(MessageCode.HWSLift, DcsMessageType.Query)]
	[Serializable]
	public class HWSLiftMessage : DcsMessage, IXmlSerializable, IJsonSerializable
	{
		#region Private Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LiftMatchType? m_MatchType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_XCoord;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_YCoord;

		/// <summary>
		/// Gross, tare and net weight are kept apart and each may be null, so a lift without a
		/// weighing result can still be sent.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal? m_GrossWeight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal? m_TarraWeight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal? m_NetWeight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_OrderLineUniqueIdReference;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_OrderUniqueIdReference;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_RouteUniqueIdReference;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_Tag;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_ExportReference;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? m_GpsTimestamp;

		/// <summary>
		/// IntBoolean keeps yes/no flags in the integer form used on the wire; null means the flag
		/// is not sent.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IntBoolean? m_IsCleared;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IntBoolean? m_IsCollected;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_ErrorCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? m_TagErrorCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_WeighingErrorCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IntBoolean? m_IsDumped;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? m_InstrumentTimestamp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IntBoolean? m_IsContaminated;

		/// <summary>
		/// Static lookups for match type names, one for XML and one for JSON, shared by every lift
		/// message.
		/// </summary>
		private static Dictionary<string, int> m_MatchTypes;

		private static Dictionary<string, int> m_JsonMatchTypes;

		#endregion

		#region Public Properties

		public LiftMatchType? MatchType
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

		public int? YCoord
		{
			set
			{
			}
		}

		public decimal? GrossWeight
		{
			set
			{
			}
		}

		public decimal? TarraWeight
		{
			set
			{
			}
		}

		public decimal? NetWeight
		{
			set
			{
			}
		}

		/// <summary>
		/// Paired with GpsTimestamp and InstrumentTimeStamp; the three times are set separately.
		/// </summary>
		public DateTime? Time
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

		public int? RouteUniqueIdReference
		{
			set
			{
			}
		}

		public string Tag
		{
			set
			{
			}
		}

		public string ExportReference
		{
			set
			{
			}
		}

		public DateTime? GpsTimestamp
		{
			set
			{
			}
		}

		public IntBoolean? IsCleared
		{
			set
			{
			}
		}

		public IntBoolean? IsCollected
		{
			set
			{
			}
		}

		public int? ErrorCode
		{
			set
			{
			}
		}

		public int? TagErrorCode
		{
			set
			{
			}
		}

		public string WeighingErrorCode
		{
			set
			{
			}
		}

		public IntBoolean? IsDumped
		{
			set
			{
			}
		}

		/// <summary>
		/// The property spelling differs from the backing field m_InstrumentTimestamp; renaming
		/// either affects callers.
		/// </summary>
		public DateTime? InstrumentTimeStamp
		{
			set
			{
			}
		}

		public IntBoolean? IsContaminated
		{
			set
			{
			}
		}

		#endregion

		/// <summary>
		/// Explicit implementation under the DCS_MESSAGE root; keep it in step with the JSON reader
		/// and writer.
		/// </summary>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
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
