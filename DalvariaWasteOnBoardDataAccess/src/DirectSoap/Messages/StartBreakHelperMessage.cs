/*
 * Maps the helper break-start record, message number 185 under the tag STARTBREAKHELPER, between
 * typed properties and a fixed-column body. The body keeps the coordinate, odometer, route, order
 * and date columns of the other break messages but carries no shift, shift sequence or cost
 * department. After the date come a 30-column driver name and a one-column break type. ReadXml
 * prepares two static key maps once, lets the inherited parser return the field strings and feeds
 * them to S-prefixed setters. WriteXml formats the fields and pairs them by position with column
 * entries for the inherited writer, and JSON can be produced but not consumed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	//              B               185 STARTBREAKHELPER           14 0 - 20 43 53 61 63 75
	//                                    0 - 4 <Start X Coord.>      ---   ]
	//                                    5 - 9 <Start Y Coord.>      ---   ]
	//                                   10 - 20 <Start Odometer>     ---   ]
	//                                   27 - 37 <Route unique ref.>  ---   ]
	//                                   38 - 48 <Order unique ref.>  ---   ]
	//                                   49 - 51 Driver sequence      ---   ]
	//                                   61 - Day of month             ---      + (4)
	//                                   62 - Month                    ---      | (6)
	//                                   63 - Year                     ---      | (8)
	//                                             Hour of day         ---      | (10)
	//                                             Minute of hour      ---      + (12)
	//                                             Driver Name (30)             ] (18)
	//                                             Break Type (1) -----         ] (19)

	[Serializable]
	[DcsMessage(185, DcsMessageType.Query)]
	[XmlRoot("DCS_MESSAGE")]
	public partial class StartBreakHelperMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IHasDriverSequence, IXmlSerializable, IJsonSerializable
	{
		/// <summary>
		/// Coordinates, odometer and the two references are nullable ints, and only the first three
		/// are written without the IsNullable flag.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _xcoord;

		public int? XCoord
		{
			get { return _xcoord; } set { _xcoord = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _ycoord;

		public int? YCoord
		{
			get { return _ycoord; } set { _ycoord = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _odoMeter;

		public int? OdoMeter
		{
			get { return _odoMeter; } set { _odoMeter = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _routeId;

		public int? RouteUniqueIdReference
		{
			get { return _routeId; } set { _routeId = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _orderId;

		public int? OrderUniqueIdReference
		{
			get { return _orderId; } set { _orderId = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? _start;

		public DateTime? StartTime
		{
			get { return _start; } set { _start = value; }
		}

		/// <summary>
		/// Here the driver sequence takes columns 49 to 51, the three-column slot that holds the
		/// shift sequence in the shift-based break messages, and it is read from index 5.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _driverSequence;

		public int? DriverSequence
		{
			get { return _driverSequence; } set { _driverSequence = value; }
		}

		/// <summary>
		/// The driver name takes thirty columns starting at 68, with no pad character, and is read
		/// from index 11.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _driverName;

		public string DriverName
		{
			get { return _driverName; } set { _driverName = value; }
		}

		/// <summary>
		/// The break type is a nullable enum. WriteXml emits it through ToUint8String into the
		/// single column at 98, and ReadXml hands index 12 to SBreakType.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private StartBreakHelperBreakType? _breakType;

		public StartBreakHelperBreakType? BreakType
		{
			get { return _breakType; } set { _breakType = value; }
		}

		/// <summary>
		/// Both maps are static to this class, created on the first ReadXml and reused by every
		/// later instance.
		/// </summary>
		private static Dictionary<string, int> _toUint32Mapping;
		private static Dictionary<string, int> _toUint64Mapping;

		#region IXmlSerializable Members

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			// The map is filled in a local and assigned to the static field in one step, after the
			// twelfth key.
			if (_toUint32Mapping == null)
			{
				Dictionary<string, int> toUint32Map = new Dictionary<string, int>();
				toUint32Map["><XCOORD><"] = 0;
				toUint32Map["><YCOORD><"] = 0;
				toUint32Map["><ODOMVAL><"] = 0;
				toUint32Map["><ROUTERIF><"] = 0;
				toUint32Map["><MATERIALIF><"] = 0;
				// The driver sequence key follows the order reference here, matching its place in
				// the read and write order.
				toUint32Map["><DRIVERSEQ><"] = 0;
				toUint32Map["><DATEDAY><"] = 0;
				toUint32Map["><DATEMONTH><"] = 0;
				toUint32Map["><DATEYEAR><"] = 0;
				toUint32Map["><HOUR><"] = 0;
				toUint32Map["><MINUTE><"] = 0;
				toUint32Map["><BREAKTYPE><"] = 0;
				_toUint32Mapping = toUint32Map;
			}
			if (_toUint64Mapping == null)
			{
				Dictionary<string, int> toUint64Map = new Dictionary<string, int>();
				// These duplicate two of the 32-bit keys and sit at the positions of the route and
				// order references, which WriteXml formats with ToUint64String.
				toUint64Map["><ROUTERIF><"] = 0;
				toUint64Map["><MATERIALIF><"] = 0;
				_toUint64Mapping = toUint64Map;
			}
			// This runs after the maps are in place, since the ReadXml call below takes both as
			// arguments.
			Initialize();
			// 13 is also passed to WriteXml and equals the number of memberInfo entries and field
			// strings there.
			const int headerCount = 13;
			// Returned strings follow the layout order, and indexes 0 to 12 are used.
			string[] fieldValues = ReadXml(reader, "STARTBREAKHELPER", headerCount, _toUint32Mapping, _toUint64Mapping, null, null);
			SCoordinate = fieldValues[0];
			SCoordinate = fieldValues[1];
			SOdoMeter = fieldValues[2];
			SRouteUniqueIdReference = fieldValues[3];
			SOrderUniqueIdReference = fieldValues[4];
			SDriverSequence = fieldValues[5];
			// Indexes 6 to 10 hold day, month, year, hour and minute, so "28", "02", "24", "09"
			// and "30" concatenate to "2802240930".
			SStartTime = fieldValues[6] + fieldValues[7] + fieldValues[8] + fieldValues[9] + fieldValues[10];
			SDriverName = fieldValues[11];
			SBreakType = fieldValues[12];
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			// Starts jump from 10+11=21 straight to 27 and from 49+3=52 to 61, leaving columns 21
			// to 26 and 52 to 60 unwritten in this message. After the date, 68+30=98 places the
			// break type in the last column.
			MemberInformation[] memberInfo = new MemberInformation[] {
				new MemberInformation(0) {
					Length = 5,
					LeftPad = new char?('0')
				},
				new MemberInformation(5) {
					Length = 5,
					LeftPad = new char?('0')
				},
				new MemberInformation(10) {
					Length = 11,
					LeftPad = new char?('0')
				},
				new MemberInformation(27) {
					Length = 11,
					LeftPad = new char?('0'),
					IsNullable = true
				},
				new MemberInformation(38) {
					Length = 11,
					LeftPad = new char?('0'),
					IsNullable = true
				},
				new MemberInformation(49) {
					Length = 3,
					LeftPad = new char?('0'),
					IsNullable = true
				},
				new MemberInformation(61) {
					Length = 2,
					LeftPad = new char?('0'),
					IsNullable = true
				},
				new MemberInformation(62) {
					Length = 2,
					LeftPad = new char?('0'),
					IsNullable = true
				},
				new MemberInformation(63) {
					Length = 2,
					LeftPad = new char?('0'),
					IsNullable = true
				},
				new MemberInformation(64) {
					Length = 2,
					LeftPad = new char?('0'),
					IsNullable = true
				},
				new MemberInformation(66) {
					Length = 2,
					LeftPad = new char?('0'),
					IsNullable = true
				},
				new MemberInformation(68) {
					Length = 30,
					IsNullable = true
				},
				new MemberInformation(98) {
					Length = 1,
					IsNullable = true
				}
			};
			// The order matches memberInfo. _start expands into five entries and _breakType is
			// written as a number through ToUint8String.
			string[] fieldValues = new string[] { _xcoord.ToUint32String(), 
                _ycoord.ToUint32String(), 
                _odoMeter.ToUint64String(), 
                _routeId.ToUint64String(), 
                _orderId.ToUint64String(), 
                _driverSequence.ToUint8String(), 
                _start.ToDateString(), 
                _start.ToMonthString(), 
                _start.ToYearString(), 
                _start.ToHourString(), 
                _start.ToMinuteString(), 
                _driverName.Normalize(false), 
                _breakType.ToUint8String() 
            };
			// 185 is the class's DcsMessage number and 13 equals headerCount in ReadXml.
			WriteXml(writer, 185, 13, memberInfo, fieldValues, "STARTBREAKHELPER", true);
		}

		#endregion

		#region IJsonSerializable Members

		/// <summary>
		/// JSON input is not available for this message; every call throws.
		/// </summary>
		void IJsonSerializable.ReadJson(JsonReader reader)
		{ throw new NotSupportedException(); }

		/// <summary>
		/// Three fields go by reference, so PrepareJson can change the start time, driver name and
		/// break type in place; the writer parameter is unused.
		/// </summary>
		void IJsonSerializable.WriteJson(JsonWriter writer)
		{ PrepareJson(ref _start, ref _driverName, ref _breakType); }

		#endregion
	}
}
