/*
 * Holds one note for display, of which only Title and Status can be read back, through public
 * properties that pass straight to private fields.
 */
using System;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model.Login
{
    public class StickyNote
    {
        /// <summary>
        /// DebuggerBrowsable Never hides every field from debugger variable windows, so Title and
        /// Status are the values a debugger shows through their getters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _statusId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _title;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Action _onClicked;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private StatusType _status;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _priority;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _canRemoved;

        public StickyNote()
        {
        }

        public string StatusId
        {
            set { }
        }
        /// <summary>
        /// Straight pass-through with no check, so a null or empty title is stored as given.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        public Action OnClicked
        {
            set { }
        }
        public StatusType Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public int Priority
        {
            set { }
        }
        public bool CanRemoved
        {
            set { }
        }
    }
}
