/*
 * Stores one bin movement as four plain fields with no logic. The serial number and bin type id
 * can only be written, while the location and the location id can also be read back.
 */
using System;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model.BinTracking
{
    /// <summary>
    /// One bin delivered or removed. It records the bin type, serial number and location. All
    /// properties can only be written.
    /// </summary>
    [Serializable]
    public class BinDeliveryRemovalItem
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _binTypeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _serialNum;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BinMovementLocation _location;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _locationId;

        public BinDeliveryRemovalItem()
        {
        }

        /// <summary>
        /// Has no getter, so a serial number set here cannot be read back through this class.
        /// </summary>
        public string SerialNum
        {
            set
            {
                _serialNum = value;
            }
        }

        public string BinTypeId
        {
            set
            {
                _binTypeId = value;
            }
        }

        /// <summary>
        /// Location and LocationId are stored separately, so setting one leaves the other as it
        /// was.
        /// </summary>
        public BinMovementLocation Location
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;
            }
        }

        public string LocationId
        {
            get
            {
                return _locationId;
            }
            set
            {
                _locationId = value;
            }
        }
    }
}
