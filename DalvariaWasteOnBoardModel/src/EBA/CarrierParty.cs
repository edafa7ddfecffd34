/*
 * Models the carrier party of a transport document, adding a VIHB value, a carrier kind and a
 * truck plate number to EbaParty. Each of these can be set but not read through a property.
 */
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model.EBA
{
	[System.Serializable]
	public class CarrierParty : EbaParty
	{
		#region Properties

		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private string _vihb;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private CarrierType _carrierType;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private string _truckPlateNumber;


		public string VIHB {set {_vihb = value;}}

		public CarrierType Kind {set {_carrierType = value;}}

		public string TruckPlateNumber {set {_truckPlateNumber = value;}}

		#endregion
	}
}
