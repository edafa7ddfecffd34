using System;
using System.Xml.Serialization;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	/// <summary>
	/// Number 109 as a Query. ShiftPersonOnConfirmMessage uses the same number as a Command, so
	/// lookups must key on both number and type.
	/// </summary>
	[DcsMessage(109, DcsMessageType.Query)]
	[XmlRoot("DCS_MESSAGE")]
	[Serializable]
	public class ShiftPersonOnMessage : DcsMessage, IHasRouteUniqueIdReference, IHasDriverSequence, ICoordinateMessage, IXmlSerializable, IJsonSerializable, IDcsMessage
	{
#region Properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _xCoord;
		// XCoord
		public int? XCoord
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _yCoord;
		// YCoord
		public int? YCoord
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _odoMeter;
		// OdoMeter
		public int? OdoMeter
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
		private DateTime? _onTime;
		// OnTime
		public DateTime? OnTime
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _driverSequence;
		// DriverSequence
		public int? DriverSequence
		{
			set { }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _driverNumber;
		// DriverNumber
		public string DriverNumber
		{
			set { }
		}

		#endregion


		#region IXmlSerializable implementation

		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
		}

		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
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
