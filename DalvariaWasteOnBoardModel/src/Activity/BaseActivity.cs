using System;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model.Activity
{
	/// <summary>
	/// Additional Parameters - Inherits to give polymorphism to the classes
	/// </summary>
	[Serializable]
    public abstract partial class BaseActivity : IComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ActivityState m_cstate = ActivityState.Ended;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_routeUniqueIdReference;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_orderUniqueIdReference;

        /// <summary>
        /// Each subclass supplies these; Kind is what RefuellingActivity.Refueled switches on.
        /// </summary>
        public abstract string Title { get; }
        public abstract string ProgressTitle { get; }
        public abstract string GATitle { get; }
        public abstract ActivityType Kind { get; }        

        protected BaseActivity()
        {
        }

        public ActivityState CurrentState
        {
            get { return m_cstate; }
            set { m_cstate = value; }
        }

        /// <summary>
        /// When the activity started and ended (the back office is told both); null until set.
        /// </summary>
        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public int OrderUniqueIdReference
        {
            get { return m_orderUniqueIdReference; }
            set
            {
                m_orderUniqueIdReference = value;
            }
        }

        public int RouteUniqueIdReference
        {
            get { return m_routeUniqueIdReference; }
            set
            {
                m_routeUniqueIdReference = value;
            }
        }

        /// <summary>
        /// Activities are ordered by their start time; one not started yet comes first.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as BaseActivity;
            if (other == null)
                return 1;

            return Nullable.Compare(StartTime, other.StartTime);
        }
    }
}
