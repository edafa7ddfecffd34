/*
 * Base of the vehicle inspection entries: each subclass supplies its question, answer, kind and
 * validity rule, while odometer, weight and order and route references are shared.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.VIRForm
{
    #region Base class for The Vehicle Inspection

    [Serializable]
    public abstract class BaseVir
    {
        #region Public Propperties

        public abstract string Question { get; }
        public abstract string Answer { get; }
        public abstract BaseKind Kind { get; }

        #endregion

        public abstract bool IsValid();

        /// <summary>
        /// Values assigned to these are discarded, and there is no getter.
        /// </summary>
        public DateTime StartTime { set {return;}}
        public DateTime EndTime { set { return; } }
        public int OdoMeter { get; set; }
        /// <summary>
        /// Weight carried when the entry was reported, in kilograms.
        /// </summary>
        public int ActualWeight { get; set; }
        public string OrderUniqueIdReference { get; set; }
        public string RouteUniqueIdReference { get; set; }
    }
    #endregion
}
