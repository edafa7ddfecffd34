/*
 * Maps the breakdown-start record, message number 134 under the tag STARTBREAKDOWN, between typed
 * properties and a fixed-column body. The body carries the usual position, shift, reference, cost
 * department and start-time fields, followed by a 73-column free-text remark, a one-column reason
 * and a 37-column other-reason text. ReadXml builds two static key maps on first use, passes them
 * to the inherited parser and hands the returned strings, indexes 0 to 15, to S-prefixed setters.
 * WriteXml formats each backing field and lines it up by array position with a column, width and
 * padding entry for the inherited writer. JSON is output-only, with the start time and the two
 * text fields prepared by reference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
	//              B               134 STARTBREAKDOWN              9 0 - 20 21 31 43 73
	//                                    0 - 4 <Start X Coord.>       ---   ]
	//                                    5 - 9 <Start Y Coord.>       ---   ]
	//                                   10 - 20 <Start Odometer>      ---   ]
	//                                   21 - 26 <Shift>               ---   ]
	//                                   27 - 37 <Route unique ref.>   ---   ]
	//                                   38 - 48 <Order unique ref.>   ---   ]
	//                                   49 - 51 <Shift sequence>      ---   ]
	//                                   52 - 60 <Cost depart.>        ---   ]
	//                                   61 - Day of month             ---       + (4)
	//                                   62 - Month                    ---       | (6)
	//                                   63 - Year                     ---       | (8)
	//                                             Hour of day         ---       | (10)
	//                                             Minute of hour      ---       + (12)
	//                                             Free format remarks (73 Char) -----   ] (13)

	[Serializable]
	[DcsMessage(134, DcsMessageType.Query)]
	[XmlRoot("DCS_MESSAGE")]
	public partial class StartBreakdownMessage : DcsMessage, IStartMessage, IHasRouteUniqueIdReference, IHasShift, IHasRemarks, IXmlSerializable, IJsonSerializable
	{
		/// <summary>
		/// Nullable ints separate an absent value from zero. On output, the coordinates and
		/// odometer are the only fields written without IsNullable.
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
		/// Shift is kept as text, normalized on output and placed unpadded in six columns at 21.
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

		/// <summary>
		/// Cost dept is also text, written nine columns wide at 52 with spaces as left padding,
		/// unlike the zero padding of the numeric fields.
		/// </summary>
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
		/// Remarks take seventy-three columns from 68 with no pad character. They are read from
		/// index 13 and passed to PrepareJson.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _remarks;

		public string Remarks
		{
			get { return _remarks; } set { _remarks = value; }
		}

		/// <summary>
		/// The reason is a nullable int written through ToUint8String into the single column at
		/// 141, and it is read from index 14.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _reason;

		public int? Reason
		{
			get { return _reason; } set { _reason = value; }
		}

		/// <summary>
		/// OtherReason takes thirty-seven columns starting at 142. As the last field, it ends the
		/// body at column 178, and it is read from index 15.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _otherReason;

		public string OtherReason
		{
			get { return _otherReason; } set { _otherReason = value; }
		}

		/// <summary>
		/// Both maps are static to this class, created by the first ReadXml and reused by every
		/// instance after it.
		/// </summary>
		private static Dictionary<string, int> _toUint32Mapping;
		private static Dictionary<string, int> _toUint64Mapping;

		#region IXmlSerializable Members

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			// Keys are collected in a local, and the static field is set once all sixteen are
			// present.
			if (_toUint32Mapping == null)
			{
				Dictionary<string, int> toUint32Map = new Dictionary<string, int>();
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
				// The three keys after the minute key follow the order of remarks, reason and
				// other reason in the read and write sequence.
				toUint32Map["><REMARKS><"] = 0;
				toUint32Map["><REASON><"] = 0;
				toUint32Map["><REASONFREE><"] = 0;
				_toUint32Mapping = toUint32Map;
			}
			if (_toUint64Mapping == null)
			{
				Dictionary<string, int> toUint64Map = new Dictionary<string, int>();
				// Both keys repeat entries of the 32-bit map and correspond to the route and order
				// references, which are written with ToUint64String.
				toUint64Map["><ROUTERIF><"] = 0;
				toUint64Map["><MATERIALIF><"] = 0;
				_toUint64Mapping = toUint64Map;
			}
			// This is placed after map construction because the following call takes both maps.
			Initialize();
			const int headerCount = 17;
			// Strings come back in layout order, and indexes 0 to 15 are read below.
			string[] fieldValues = ReadXml(reader, "STARTBREAKDOWN", headerCount, _toUint32Mapping, _toUint64Mapping, null, null);
			SCoordinate = fieldValues[0];
			SCoordinate = fieldValues[1];
			SOdoMeter = fieldValues[2];
			SShift = fieldValues[3];
			SRouteUniqueIdReference = fieldValues[4];
			SOrderUniqueIdReference = fieldValues[5];
			SShiftSequence = fieldValues[6];
			SCostDept = fieldValues[7];
			// Indexes 8 to 12 are joined in day, month, year, hour, minute order, so "14", "06",
			// "22", "08" and "05" give "1406220805".
			SStartTime = fieldValues[8] + fieldValues[9] + fieldValues[10] + fieldValues[11] + fieldValues[12];
			SRemarks = fieldValues[13];
			SReason = fieldValues[14];
			SOtherReason = fieldValues[15];
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			// Starts chain 0, 5, 10, 21, 27, 38, 49, 52 up to 52+9=61. After the date, 68+73=141
			// gives the reason column and 141+1=142 the start of the 37-column other reason.
			// Shift, remarks, reason and other reason carry no LeftPad, cost dept pads with
			// spaces, and the rest pad with zeros.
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
				},
				new MemberInformation(68) {
					Length = 73,
					IsNullable = true
				},
				new MemberInformation(141) {
					Length = 1,
					IsNullable = true
				},
				new MemberInformation(142) {
					Length = 37,
					IsNullable = true
				}
			};
			// These are kept in the same order as memberInfo. _start yields five entries, _reason
			// is formatted with ToUint8String, and the three text fields go through
			// Normalize(false).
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
                _start.ToMinuteString(), 
                _remarks.Normalize(false), 
                _reason.ToUint8String(), 
                _otherReason.Normalize(false) 
            };
			// 134 is the number in the class's DcsMessage attribute, and the tag matches the one
			// ReadXml looks for.
			WriteXml(writer, 134, 17, memberInfo, fieldValues, "STARTBREAKDOWN", true);
		}

		#endregion

		#region IJsonSerializable Members

		/// <summary>
		/// Reading from JSON is unsupported; the call always throws.
		/// </summary>
		void IJsonSerializable.ReadJson(JsonReader reader)
		{ throw new NotSupportedException(); }

		/// <summary>
		/// _start, _remarks and _otherReason are passed by reference so PrepareJson can change them
		/// before output. _reason is not passed, and the writer is unused here.
		/// </summary>
		void IJsonSerializable.WriteJson(JsonWriter writer)
		{ PrepareJson(ref _start, ref _remarks, ref _otherReason); }

		#endregion
	}
}
