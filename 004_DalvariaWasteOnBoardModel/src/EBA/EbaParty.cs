using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model.EBA
{
	/// <summary>
	/// Base for carrier, consignor and location parties; the fields here are shared by all of them.
	/// </summary>
	[System.Serializable]
	public class EbaParty
	{
		#region Properties

		[DebuggerBrowsable (DebuggerBrowsableState.Never)] 
		private string _street;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] 
		private string _buildingName;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] 
		private string _city;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] 
		private string _country;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] 
		private string _description;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] 
		private string _chamberOfCommerce;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] 
		private string _postalCode;

		public string Street {set {_street = value;}}

		public string BuildingName {set {_buildingName = value;}}

		public string City {set {_city = value;}}

		public string Country {set {_country = value;}}

		public string Description {set {_description = value;}}

		public string ChamberOfCommerce {set {_chamberOfCommerce = value;}}

		public string PostalCode {set {_postalCode = value;}}

		/// <summary>
		/// Has no setter; the street, city and other fields set here do not feed it in the code
		/// shown.
		/// </summary>
		public string DisplayAddress {get;}

		#endregion
	}
}
