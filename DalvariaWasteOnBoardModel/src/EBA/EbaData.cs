/*
 * Holds the general data of a transport document. The document number, waste flow number and waste
 * description can be read and written. The EURAL code and its description, the treatment method,
 * the haul count, the collection flags and the estimated quantity are write-only. EbaInfo creates
 * an instance from a job and reads back the number and waste fields for display and for its
 * activation call.
 */
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model.EBA
{
	[System.Serializable]
	public class EbaData
	{
		#region Fields

		
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private string _documentNumber;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private string _wasteFlow;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private string _wasteDescription;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private string _euralCode;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private string _euralCodeDescription;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private string _treatmentMethod;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private int _quantityHauls;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private bool _collectionRoute;
		/// <summary>
		/// The property that sets this field is CollectionsMethod, which does not share the field's
		/// name.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private bool _collectionRemainingQuantityMethod;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private bool _repeatingLoads;
		/// <summary>
		/// This field is nullable, so an unknown quantity stays null rather than 0.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)] private int? _estamitedQuantity;

		#endregion

		#region Properties
		

		/// <summary>
		/// EbaInfo fills DocumentNumber and WasteFlowNumber from the same job value, so the two
		/// read the same until one of them is set separately.
		/// </summary>
		public string DocumentNumber {get {return _documentNumber;} set {_documentNumber = value;}}

		public string WasteFlowNumber {get {return _wasteFlow;} set {_wasteFlow = value;}}

		public string WasteDescription {get {return _wasteDescription;} set {_wasteDescription = value;}}

		public string EuralCode {set {_euralCode = value;}}

		public string EuralCodeDescription {set {_euralCodeDescription = value;}}

		public string TreatmentMethod {set {_treatmentMethod = value;}}

		public int QuantityHauls {set {_quantityHauls = value;}}

		public bool RouteCollection {set {_collectionRoute = value;}}

		public bool CollectionsMethod {set {_collectionRemainingQuantityMethod = value;}}

		public bool RepeatingLoads {set {_repeatingLoads = value;}}

		public int? EstamitedQuantity {set {_estamitedQuantity = value;}}

		#endregion
	}
}
