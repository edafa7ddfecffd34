using System;

namespace Dalvaria.WasteOnBoard.Util.WeighingDevice
{
    /// <summary>
    /// Event data for a new weight reading.
    /// </summary>
    public class WeightUpdatedEventArgs : EventArgs
    {
        public WeightUpdatedEventArgs(WeightData weight)
        {
            Weight = weight;
        }

        public WeightUpdatedEventArgs(string operation, int sequence, WeightData weight)
            : this(weight)
        {
            Operation = operation;
            Sequence = sequence;
        }

        public string Operation { get; }

        public int Sequence { get; }

        public WeightData Weight
        {
            get;
            // Only code in this assembly sets the value.
            internal set;
        }

        /// <summary>
        /// Scale channel the reading belongs to.
        /// </summary>
        public int Channel
        {
            get;
            internal set;
        }
    }
}
