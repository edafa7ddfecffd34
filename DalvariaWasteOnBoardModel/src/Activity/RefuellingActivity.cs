using System;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model.Activity
{
	/// <summary>
	/// Refuelling activity.
	/// </summary>
	[Serializable]
    public class RefuellingActivity : BaseActivity
    {
        /// <summary>
        /// What Piece of Machinery is the Refueling Activity going to refill
        /// Truck refers to the main fuel tank of the Lorry or Vehicle
        /// Vehicle refers to the Secondary/Auxilliary devices such as backup generator, or typically a mini lawn mower sized hoover with a petrol tank to drive it
        /// </summary>
        public enum ActivityItemRefueled 
        { 
			/// <summary>
			/// Truck refill.
			/// </summary>
			Truck = 0, 
			/// <summary>
			/// Vehicle refill.
			/// </summary>
			Vehicle = 1, 
			/// <summary>
			/// Cooling Engine, but this is the main engine refill.
			/// </summary>
			CoolingEngineTruck = 50, 
			/// <summary>
			/// Cooling Engine for the vehicle refill.
			/// </summary>
			CoolingEngineOther = 51
        }

		/// <summary>
		/// The m_liters - separate the amount refueled for the fuel tank and the main engine
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float m_liters;

		/// <summary>
		/// The m_ad blue liters.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float m_adBlueLitres;

		/// <summary>
		/// The m_payment method.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_paymentMethod;

		/// <summary>
		/// The m_cost.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float m_cost;

		/// <summary>
		/// The m_fuel type.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_fuelType;

		/// <summary>
		/// The m_remarks.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_remarks;

		/// <summary>
		/// The m_filled complete.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_filledComplete;

		/// <summary>
		/// The m_vendor.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_vendor;

		/// <summary>
		/// Initializes a new instance of the <see cref="Dalvaria.WasteOnBoard.Model.Activity.RefuellingActivity"/> class.
		/// </summary>
		public RefuellingActivity()
        { }

		/// <summary>
		/// Gets or sets the AdBlue liters.
		/// </summary>
		/// <value>The ad blue liters.</value>
		public float AdBlueLitres
        {
            get { return m_adBlueLitres; }
            set { m_adBlueLitres = value; }
        }

		/// <summary>
		/// Gets or sets the cost.
		/// </summary>
		/// <value>The cost.</value>
		public float Cost
        {
            get { return m_cost; }
            set { m_cost = value; }
        }

		/// <summary>
		/// Gets the refueled.
		/// </summary>
		/// <value>The refueled.</value>
		public ActivityItemRefueled Refueled
        {
            get
            {
                // Kind is always Refuel in this class, so only the Truck branch runs unless a
                // subclass overrides Kind. Any kind not listed falls through to
                // CoolingEngineOther.
                return Kind == ActivityType.Refuel ? ActivityItemRefueled.Truck 
                    : Kind == ActivityType.RefuelVehicle ? ActivityItemRefueled.Vehicle 
                    : Kind == ActivityType.ColdEngineRefuelTruck ? ActivityItemRefueled.CoolingEngineTruck
                    : ActivityItemRefueled.CoolingEngineOther;
            }
        }

		/// <summary>
		/// Gets or sets the payment method.
		/// </summary>
		/// <value>The payment method.</value>
		public string PaymentMethod
        {
            get { return m_paymentMethod; }
            set { m_paymentMethod = value; }
        }

		/// <summary>
		/// Gets or sets the liters.
		/// </summary>
		/// <value>The liters.</value>
		public float Liters
        {
            get { return m_liters; }
            set { m_liters = value; }
        }

		/// <summary>
		/// Gets or sets the type of the fuel.
		/// </summary>
		/// <value>The type of the fuel.</value>
		public string FuelType
        {
            get { return m_fuelType; }
            set { m_fuelType = value; }
        }

		/// <summary>
		/// Gets or sets the remarks.
		/// </summary>
		/// <value>The remarks.</value>
		public string Remarks
        {
            get { return m_remarks; }
            set { m_remarks = value; }
        }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Dalvaria.WasteOnBoard.Model.Activity.RefuellingActivity"/> filled complete.
		/// </summary>
		/// <value><c>true</c> if filled complete; otherwise, <c>false</c>.</value>
		public bool FilledComplete
        {
            get { return m_filledComplete; }
            set { m_filledComplete = value; }
        }

		/// <summary>
		/// Gets or sets the vendor.
		/// </summary>
		/// <value>The vendor.</value>
		public string Vendor
        {
            get { return m_vendor; }
            set { m_vendor = value; }
        }

		/// <summary>
		/// One field of the activity as a card shows it: its text, the chosen choice (for the
		/// filling degree) and whether it may no longer be edited.
		/// </summary>
		[Serializable]
		public class EntityField
		{
			public string Value { get; set; }
			public int? ChoosenEnityEnum { get; set; }
			public bool IsLocked { get; set; }
		}

		/// <summary>
		/// The fields keyed by entity id: 1 liters, 2 payment, 3 price, 4 vendor, 5 AdBlue, 6 fuel
		/// type, 7 filled complete (1) or not (0). All are locked once the activity has ended.
		/// </summary>
		public System.Collections.Generic.Dictionary<int, EntityField> ActivityEntity
		{
			get
			{
				var locked = CurrentState == ActivityState.Ended;
				Func<string, EntityField> entry = v => new EntityField { Value = v, IsLocked = locked };
				return new System.Collections.Generic.Dictionary<int, EntityField> {
					{ 1, entry(m_liters.ToString()) },
					{ 2, entry(m_paymentMethod) },
					{ 3, entry(m_cost.ToString()) },
					{ 4, entry(m_vendor) },
					{ 5, entry(m_adBlueLitres.ToString()) },
					{ 6, entry(m_fuelType) },
					{ 7, new EntityField { ChoosenEnityEnum = m_filledComplete ? 1 : 0, IsLocked = locked } }
				};
			}
		}

		/// <summary>
		/// Gets the title.
		/// </summary>
		/// <value>The title.</value>
		public override string Title
        {
            get
            {
                switch (Refueled)
                {
                    case ActivityItemRefueled.Truck:
                        return LanguageHelper.Text(Language.namedText.ACT_REFUEL_TRUCK, Language.textKey.REFUEL);

                    case ActivityItemRefueled.Vehicle:
                        return LanguageHelper.Text(Language.namedText.ACT_REFUEL_VEHICLE, Language.textKey.REFUEL);
                    
                    case ActivityItemRefueled.CoolingEngineTruck:
                    // Both cooling-engine variants share one text.
                    case ActivityItemRefueled.CoolingEngineOther:
                        return LanguageHelper.Text(Language.namedText.ACT_REFUEL_COOLING_MACHINE, Language.textKey.REFUEL);

                    // Cannot be reached through Refueled, which always returns one of the four
                    // named values.
                    default:
                        return "";
                }
            }
        }


		/// <summary>
		/// Gets the progress title.
		/// </summary>
		/// <value>The progress title.</value>
		public override string ProgressTitle
        {
            get
            {
                switch (Refueled)
                {
                    case ActivityItemRefueled.Truck:
                        // Upper-cased with the current culture.
                        return LanguageHelper.Text(Language.namedText.ACT_REFUEL_TRUCK, Language.textKey.IN_PROGRESS).ToUpper();

                    case ActivityItemRefueled.Vehicle:
                        return LanguageHelper.Text(Language.namedText.ACT_REFUEL_VEHICLE, Language.textKey.IN_PROGRESS).ToUpper();

                    case ActivityItemRefueled.CoolingEngineTruck:
                    case ActivityItemRefueled.CoolingEngineOther:
                        return LanguageHelper.Text(Language.namedText.ACT_REFUEL_COOLING_MACHINE, Language.textKey.IN_PROGRESS).ToUpper();

                    default:
                        return "";
                }
            }
        }

		/// <summary>
		/// Gets the GA title.
		/// </summary>
		/// <value>The GA title.</value>
		public override string GATitle
        {
            get
            {
                return Title;
            }
        }

		/// <summary>
		/// Gets the type of the kind.
		/// </summary>
		/// <value>The kind.</value>
		public override ActivityType Kind
        {
            get
            {
               // Fixed, so every refuelling reports the truck's main tank; the other
               // ActivityItemRefueled values depend on a different Kind.
               return ActivityType.Refuel;
            }
        }

    }
}
