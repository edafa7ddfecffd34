/*
 * Holds a serializable job address: its state, route and order ids, coordinates, an address id and
 * a full address, all kept in fields hidden from the debugger. Every property except FullAddress
 * is write-only, so the class cannot read those values back and they live only in its fields.
 */
using System;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model.Dorbeno
{
	[Serializable]
	public class JobAddress
	{
		#region Properties		

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private JobAddressState _jobAddressState;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private int? _routeId;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private int? _orderId;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private double? _latitude;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private double? _longitude;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private int? _addresId;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private string _fullAddress;

		public JobAddressState State {set {_jobAddressState = value;}}

		public int? RouteId {set {_routeId = value;}}

		public int? OrderId {set {_orderId = value;}}

		public double? Latitude {set {_latitude = value;}}

		public double? Longitude {set {_longitude = value;}}

		public int? AddresId {set {_addresId = value;}}

		/// <summary>
		/// FullAddress is the only value that can be read back, and it is null until it is set.
		/// </summary>
		public string FullAddress {get {return _fullAddress;} set {_fullAddress = value;}}
		#endregion

		#region Public Methods

		public void ResetFull ()
		{
		}

		public void ResetLocation ()
		{
		}

		#endregion
	}
}
