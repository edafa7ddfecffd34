/*
 * Keeps a party's name and address parts in private fields hidden from the debugger and joins
 * street, postal code and city into one display line. Building name, country and chamber of
 * commerce are write-only and never reach that line.
 */
using System.Diagnostics;
using System.Linq;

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

		public string Street {get {return _street;} set {_street = value;}}

		public string BuildingName {set {_buildingName = value;}}

		public string City {get {return _city;} set {_city = value;}}

		public string Country {set {_country = value;}}

		public string Description {get {return _description;} set {_description = value;}}

		public string ChamberOfCommerce {set {_chamberOfCommerce = value;}}

		/// <summary>
		/// In DisplayAddress, postal code and city are joined with a space and trimmed, and empty
		/// parts are dropped. For example, street "Main 1", no postal code and city "Town" give
		/// "Main 1, Town"; with all three null the result is an empty string.
		/// </summary>
		public string PostalCode {get {return _postalCode;} set {_postalCode = value;}}

		/// <summary>
		/// The street, postal code and city, as one line.
		/// </summary>
		public string DisplayAddress {get {return string.Join (", ", new[] {_street, (_postalCode + " " + _city).Trim ()}.Where (p => !string.IsNullOrEmpty (p)));}}

		#endregion
	}
}
