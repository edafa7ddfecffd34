using Dalvaria.WasteOnBoard.Model.MiscCharge;
using System;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model.MiscCharge
{
	/// <summary>
	/// Misc charge item.
	/// </summary>
	[Serializable]
    public class MiscChargeItem
    {
		/// <summary>
		/// The description.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_description;

		/// <summary>
		/// The unit price.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float m_unitPrice;

		/// <summary>
		/// The quantity.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_quantity;

		/// <summary>
		/// Initializes a new instance of the <see cref="Dalvaria.WasteOnBoard.Model.MiscCharge.MiscChargeItem"/> class.
		/// </summary>
		public MiscChargeItem()
        { }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
            }
        }

		/// <summary>
		/// Sets the unit price.
		/// </summary>
		/// <value>The unit price.</value>
		public float UnitPrice
        {
            set
            {
                m_unitPrice = value;
            }
        }

		/// <summary>
		/// Sets the quantity.
		/// </summary>
		/// <value>The quantity.</value>
		public int Quantity
        {
            set
            {
                m_quantity = value;
            }
        }

		/// <summary>
		/// Gets the total amount.
		/// </summary>
		/// <value>The total amount.</value>
		public float TotalAmount
        {
            get
            {
                // Single-precision product: a unit price of 2.5 and a quantity of 4 give 10. A
                // negative quantity gives a negative total, since neither value is checked.
                return m_unitPrice * m_quantity;
            }
        }
    }
}
