/*
 * A serialisable record of a defect code and a timestamp, with a delivered flag that can only be
 * written through its property.
 */
using System;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model
{
    /// <summary>
    /// One reported defect code and whether it has been delivered.
    /// </summary>
    [Serializable]
    public class VehicleDefectItem
    {
        /// <summary>
        /// DebuggerBrowsable Never hides the backing fields in the debugger's variable view, so
        /// only the properties show there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _delivered;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Code _code;

        public VehicleDefectItem()
        {
        }

        public DateTime TimeUTC { get; set; }
        
        public bool Delivered
        {
            set
            {
                _delivered = value;
            }
        }

        public Code Code
        {
            get { return _code; }
            set
            {
                _code = value;
            }
        }
    }
}
