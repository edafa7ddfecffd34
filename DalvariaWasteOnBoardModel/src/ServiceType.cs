/*
 * Holds one service type: a code, a description and its ServiceTypeType, all set together in the
 * constructor and read through getters, plus a BinCount that callers may set at any time.
 */
using System;
using System.Diagnostics;
using Dalvaria.WasteOnBoard.Util;


namespace Dalvaria.WasteOnBoard.Model {
    [Serializable]
    public class ServiceType {
        public ServiceType (string code, string description, ServiceTypeType typeOfType) {
            _code = code;
            _description = description;
            _serviceTypeType = typeOfType;
        }

        /// <summary>
        /// Hiding the backing fields keeps the debugger view to the public properties.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        ServiceTypeType _serviceTypeType;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        string _code;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        string _description;

        /// <summary>
        /// The private setter stores nothing, so after construction this value changes only through
        /// the field.
        /// </summary>
        public ServiceTypeType ServiceTypeType { get { return _serviceTypeType; } private set {} }

        public string Code { get { return _code; } private set {} }

        public string Description { get { return _description; } private set {} }

        /// <summary>
        /// How many bins one job of this service handles; 0 when the list does not say.
        /// </summary>
        public int BinCount { get; set; }
    }
}
