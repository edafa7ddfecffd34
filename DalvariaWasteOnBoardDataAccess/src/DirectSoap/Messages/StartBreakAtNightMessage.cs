/*
 * Maps a break-start record, message number 200 under the tag STARTBREAK, between typed nullable
 * properties and the fixed-column layout sketched in the block comment below. On read,
 * IXmlSerializable.ReadXml builds two static key maps on first use and passes them to the
 * inherited ReadXml. It then copies the returned strings, one per field, into S-prefixed string
 * setters. On write, WriteXml turns each backing field into a string and pairs it, by position in
 * two parallel arrays, with a start column, width and padding entry for the inherited WriteXml.
 * JSON can be written but not read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	//              B               200 STARTBREAK                   8 0 - 20 20 40[    ---  ]
	//                                    0 - 4 <Start X Coord.        ---  ]
	//                                    5 - 9 <Start Y Coord.        ---  ]
	//                                   10 - 20 <Start Odometer>      ---  ]
	//                                   21 - 26 <Shift>               ---  ]
	//                                   27 - 37 <Route unique id. ref.>---  ]
	//                                   38 - 48 <Order unique id. ref.>---  ]
	//                                   49 - 51 <Shift sequence>      ---  ]
	//                                   52 - 60 <Costdept.>           ---  ]
	//                                   61 - Day of month             ---         1] (4)
	//                                   62 - Month                    ---         2] (6)
	//                                   63 - Year                     ---         3] (8)
	//                                             Hour of day         ---         4] (10)
	//                                             Minute of hour      ---         5] (12)

	[Serializable]
	[DcsMessage(200, DcsMessageType.Query)]
	[XmlRoot("DCS_MESSAGE")]
	public partial class StartBreakAtNightMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IHasShift, IXmlSerializable, IJsonSerializable
	{
		/// <summary>
		/// Coordinates, odometer, route and order references and shift sequence are all nullable
		/// ints, so "not set" stays distinct from zero. On output they go through the
		/// ToUint32String or ToUint64String helpers rather than plain ToString.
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
		private string _shift;

		public string Shift
		{
			get { return _shift; } set { _shift = value; }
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
		private int? _shiftSequence;

		public int? ShiftSequence
		{
			get { return _shiftSequence; } set { _shiftSequence = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _costDept;

		public string CostDept
		{
			get { return _costDept; } set { _costDept = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? _start;

		public DateTime? StartTime
		{
			get { return _start; } set { _start = value; }
		}

		/// <summary>
		/// Both maps are built on the first ReadXml of any instance and reused by every later one.
		/// They are static to this class, and each message class keeps its own pair. Every value is
		/// 0; only the keys are filled in.
		/// </summary>
		private static Dictionary<string, int> _toUint32Mapping;
		private static Dictionary<string, int> _toUint64Mapping;

		#region IXmlSerializable Members

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			// The map is filled in a local and stored in the static field in one assignment after
			// its last key.
			if (_toUint32Mapping == null)
			{
				Dictionary<string, int> toUint32Map = new Dictionary<string, int>();
				// Keys follow the field order of the layout, from coordinates through minute, and
				// the same key strings recur in the other break message classes.
				toUint32Map["><XCOORD><"] = 0;
				toUint32Map["><YCOORD><"] = 0;
				toUint32Map["><ODOMVAL><"] = 0;
				toUint32Map["><SHIFTID><"] = 0;
				toUint32Map["><ROUTERIF><"] = 0;
				toUint32Map["><MATERIALIF><"] = 0;
				toUint32Map["><SHFITSEQ><"] = 0;
				toUint32Map["><COSTDEPART><"] = 0;
				toUint32Map["><DATEDAY><"] = 0;
				toUint32Map["><DATEMONTH><"] = 0;
				toUint32Map["><DATEYEAR><"] = 0;
				toUint32Map["><HOUR><"] = 0;
				toUint32Map["><MINUTE><"] = 0;
				_toUint32Mapping = toUint32Map;
			}
			if (_toUint64Mapping == null)
			{
				Dictionary<string, int> toUint64Map = new Dictionary<string, int>();
				// These two keys also appear in the 32-bit map. They sit at the positions of the
				// route and order references, the two ids that WriteXml formats with
				// ToUint64String.
				toUint64Map["><ROUTERIF><"] = 0;
				toUint64Map["><MATERIALIF><"] = 0;
				_toUint64Mapping = toUint64Map;
			}
			// Both maps must exist by this point because the ReadXml call below takes them as
			// arguments.
			Initialize();
			const int headerCount = 14;
			// The returned strings come in layout order, and indexes 0 to 12 are read below.
			string[] fieldValues = ReadXml(reader, "STARTBREAK", headerCount, _toUint32Mapping, _toUint64Mapping, null, null);
			SCoordinate = fieldValues[0];
			SCoordinate = fieldValues[1];
			SOdoMeter = fieldValues[2];
			SShift = fieldValues[3];
			SRouteUniqueIdReference = fieldValues[4];
			SOrderUniqueIdReference = fieldValues[5];
			SShiftSequence = fieldValues[6];
			SCostDept = fieldValues[7];
			// The five date-time parts are joined in write order: day, month, year, hour, minute.
			// Parts "05", "03", "24", "22" and "15" reach SStartTime as "0503242215".
			SStartTime = fieldValues[8] + fieldValues[9] + fieldValues[10] + fieldValues[11] + fieldValues[12];
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			// Each entry gives a start column, a Length and an optional LeftPad character, and the
			// three position fields are the only ones not flagged IsNullable. The first eight
			// starts chain exactly: 0+5=5, 5+5=10, 10+11=21, 21+6=27, 27+11=38, 38+11=49, 49+3=52,
			// 52+9=61. Entries are listed in the same order as fieldValues below, so adding a
			// field means editing both arrays at the same index.
			MemberInformation[] memberInfo = new MemberInformation[] {
				new MemberInformation(0) {
					// X and Y each take five zero-padded columns; further on, shift at 21 has no
					// pad character and cost dept at 52 pads with spaces instead of zeros.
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
				new MemberInformation(21) {
					Length = 6,
					IsNullable = true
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
				new MemberInformation(52) {
					Length = 9,
					LeftPad = new char?(' '),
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
				}
			};
			// There is one string per memberInfo entry, in the same order. The single _start value
			// fans out into five parts, day to minute, which ReadXml joins again.
			string[] fieldValues = new string[] { _xcoord.ToUint32String(), 
                _ycoord.ToUint32String(), 
                _odoMeter.ToUint64String(), 
                _shift.Normalize(false), 
                _routeId.ToUint64String(), 
                _orderId.ToUint64String(), 
                _shiftSequence.ToUint32String(), 
                _costDept.Normalize(false), 
                _start.ToDateString(), 
                _start.ToMonthString(), 
                _start.ToYearString(), 
                _start.ToHourString(), 
                _start.ToMinuteString() };
			// 200 repeats the class's DcsMessage number and 14 repeats headerCount in ReadXml.
			// StartBreakMessage writes the same STARTBREAK tag, but with number 122.
			WriteXml(writer, 200, 14, memberInfo, fieldValues, "STARTBREAK", true);
		}

		#endregion

		#region IJsonSerializable Members

		/// <summary>
		/// JSON is one-way for this message: any attempt to read it throws NotSupportedException.
		/// </summary>
		void IJsonSerializable.ReadJson(JsonReader reader)
		{ throw new NotSupportedException(); }

		/// <summary>
		/// Only _start is passed, by reference, so PrepareJson can adjust it in place; the writer
		/// argument is not used in this body.
		/// </summary>
		void IJsonSerializable.WriteJson(JsonWriter writer)
		{ PrepareJson(ref _start); }

		#endregion
	}
}
