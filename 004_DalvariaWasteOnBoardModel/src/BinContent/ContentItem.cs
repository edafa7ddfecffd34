using System;
using System.ComponentModel;


namespace Dalvaria.WasteOnBoard.Model.BinContent
{
    [Serializable]
    public class ContentItem
    {
        /// <summary>
        /// All three values are kept as raw strings; no parsing or validation happens here.
        /// </summary>
        public string MaterialId;
        public string Quantity;
        public string Description;
    }
}
