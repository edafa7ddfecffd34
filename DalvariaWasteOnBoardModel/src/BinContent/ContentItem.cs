using System;
using System.ComponentModel;


namespace Dalvaria.WasteOnBoard.Model.BinContent
{
    [Serializable]
    public class ContentItem
    {
        /// <summary>
        /// The values are kept as raw strings; only IsValidQuantity parses Quantity.
        /// </summary>
        public string MaterialId;
        public string Quantity;
        public string Description;

        /// <summary>
        /// The unit of a numeric Quantity, e.g. "kg".
        /// </summary>
        public string QuantityUnit;

        /// <summary>
        /// The amount as the driver typed it when it is not a number, e.g. "half a bin".
        /// </summary>
        public string QuantityText;

        /// <summary>
        /// Quantity holds a number.
        /// </summary>
        public bool IsValidQuantity
        {
            get { double number; return Double.TryParse(Quantity, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number); }
        }
    }
}
