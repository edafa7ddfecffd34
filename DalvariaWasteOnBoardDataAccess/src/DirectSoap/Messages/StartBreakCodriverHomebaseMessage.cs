/*
 * Converts the co-driver home-base break record, message number 191 under the tag
 * STARTBREAKCODRIVERHOME, to and from a fixed-column body. Its fields, key maps, column table and
 * read order match StartBreakCodriverAtNightMessage; only the number and tag differ. On read, two
 * static key maps are created once and passed with the tag and a field count of 15 to the
 * inherited ReadXml. The returned strings are then fed to S-prefixed setters. On write, every
 * backing field is turned into a string and matched by position with an offset, width and padding
 * entry, and JSON is output-only.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	//              B               191 STARTBREAKCODRIVERHOME      11 0 - 20 23 43
	//                                    0 - 4 <Start X Coord.>       ---  ]
	//                                    5 - 9 <Start Y Coord.>       ---  ]
	//                                   10 - 20 <Start Odometer>      ---  ]
	//                                             Driver sequence     ---  ]
	//                                   21 - 26 <Shift>               ---  ]
	//                                   27 - 37 <Route unique id.refs.>---  ]
	//                                   38 - 48 <Order unique id.refs.> ---  ]
	//                                   49 - 51 <Shift sequence>      ---  ]
	//                                   52 - 60 <Costdept.>           ---  ]
	//                                   61 - Day of month             ---      + (4)
	//                                   62 - Month                    ---      | (6)
	//                                   63 - Year                     ---      | (8)
	//                                             Hour of day         ---      | (10)
	//                                             Minute of hour      ---      + (12)

	[Serializable]
	[DcsMessage(191, DcsMessageType.Query)]
	[XmlRoot("DCS_MESSAGE")]
	public partial class StartBreakCodriverHomebaseMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IHasDriverSequence, IHasShift, IXmlSerializable, IJsonSerializable
	{
		/// <summary>
		/// XCoord, YCoord and OdoMeter are the only fields whose column entries lack IsNullable,
		/// and all three are zero-padded on output.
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

		/// <summary>
		/// Shift is text: it goes through Normalize(false) into six columns at 23 with no pad
		/// character given.
		/// </summary>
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
		/// The sequence is nullable so an absent value differs from sequence zero. It is read from
		/// index 3 and written with ToUint8String into two zero-padded columns at 21.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _driverSequence;

		public int? DriverSequence
		{
			get { return _driverSequence; } set { _driverSequence = value; }
		}

		/// <summary>
		/// The driver name is read from the final index, 14, and written into the last nine
		/// columns, 70 to 78, padded on the left with spaces.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _driverName;

		public string DriverName
		{
			get { return _driverName; } set { _driverName = value; }
		}

		/// <summary>
		/// Both maps are created lazily, then shared by every instance of this class; each message
		/// class has its own static pair.
		/// </summary>
		private static Dictionary<string, int> _toUint32Mapping;
		private static Dictionary<string, int> _toUint64Mapping;

		#region IXmlSerializable Members

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			// Keys go into a local first, and the static field receives the map in one assignment
			// once all fourteen keys are present.
			if (_toUint32Mapping == null)
			{
				Dictionary<string, int> toUint32Map = new Dictionary<string, int>();
				toUint32Map["><XCOORD><"] = 0;
				toUint32Map["><YCOORD><"] = 0;
				toUint32Map["><ODOMVAL><"] = 0;
				toUint32Map["><DRIVERSEQ><"] = 0;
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
				// These two keys, also present in the 32-bit map, line up with the route and order
				// references, which WriteXml emits through ToUint64String.
				toUint64Map["><ROUTERIF><"] = 0;
				toUint64Map["><MATERIALIF><"] = 0;
				_toUint64Mapping = toUint64Map;
			}
			// The maps above must be ready before this point because the ReadXml call passes them
			// in.
			Initialize();
			const int headerCount = 15;
			// The call returns one string per field in layout order, and indexes 0 to 14 are
			// consumed below.
			string[] fieldValues = ReadXml(reader, "STARTBREAKCODRIVERHOME", headerCount, _toUint32Mapping, _toUint64Mapping, null, null);
			SCoordinate = fieldValues[0];
			SCoordinate = fieldValues[1];
			SOdoMeter = fieldValues[2];
			SDriverSequence = fieldValues[3];
			SShift = fieldValues[4];
			SRouteUniqueIdReference = fieldValues[5];
			SOrderUniqueIdReference = fieldValues[6];
			SShiftSequence = fieldValues[7];
			SCostDept = fieldValues[8];
			// Five two-column parts are joined in day, month, year, hour, minute order, so "01",
			// "07", "25", "13" and "05" become "0107251305".
			SStartTime = fieldValues[9] + fieldValues[10] + fieldValues[11] + fieldValues[12] + fieldValues[13];
			SDriverName = fieldValues[14];
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			// Column starts are 0, 5 and 10, then 21 for the two-column driver sequence. That
			// pushes shift to 23, route reference to 29, order reference to 40, shift sequence to
			// 51 and cost dept to 54, and 54+9=63 is where the date starts. Cost dept and driver
			// name pad with spaces, shift has no pad character, and the rest pad with zeros.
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
				new MemberInformation(21) {
					Length = 2,
					LeftPad = new char?('0'),
					IsNullable = true
				},
				new MemberInformation(23) {
					Length = 6,
					IsNullable = true
				},
				new MemberInformation(29) {
					Length = 11,
					LeftPad = new char?('0'),
					IsNullable = true
				},
				new MemberInformation(40) {
					Length = 11,
					LeftPad = new char?('0'),
					IsNullable = true
				},
				new MemberInformation(51) {
					Length = 3,
					LeftPad = new char?('0'),
					IsNullable = true
				},
				new MemberInformation(54) {
					Length = 9,
					LeftPad = new char?(' '),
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
				new MemberInformation(65) {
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
					Length = 2,
					LeftPad = new char?('0'),
					IsNullable = true
				},
				new MemberInformation(70) {
					Length = 9,
					LeftPad = new char?(' '),
					IsNullable = true
				}
			};
			// The order must match memberInfo exactly, and _start contributes day, month, year,
			// hour and minute as separate entries.
			string[] fieldValues = new string[] { _xcoord.ToUint32String(), 
                _ycoord.ToUint32String(), 
                _odoMeter.ToUint64String(), 
                _driverSequence.ToUint8String(), 
                _shift.Normalize(false), 
                _routeId.ToUint64String(), 
                _orderId.ToUint64String(), 
                _shiftSequence.ToUint32String(), 
                _costDept.Normalize(false), 
                _start.ToDateString(), 
                _start.ToMonthString(), 
                _start.ToYearString(), 
                _start.ToHourString(), 
                _start.ToMinuteString(), 
                _driverName.Normalize(false) 
            };
			// 191 repeats the DcsMessage attribute value and 15 repeats headerCount. Together with
			// the tag, these are the only arguments that differ from the WriteXml call of the 193
			// message.
			WriteXml(writer, 191, 15, memberInfo, fieldValues, "STARTBREAKCODRIVERHOME", true);
		}

		#endregion

		#region IJsonSerializable Members

		/// <summary>
		/// There is no JSON reader: this throws NotSupportedException on every call.
		/// </summary>
		void IJsonSerializable.ReadJson(JsonReader reader)
		{ throw new NotSupportedException(); }

		/// <summary>
		/// _start and _driverName are handed to PrepareJson by reference so it can modify them; the
		/// writer itself is not touched in this body.
		/// </summary>
		void IJsonSerializable.WriteJson(JsonWriter writer)
		{ PrepareJson(ref _start, ref _driverName); }
		#endregion
	}
}
