/*
 * Keeps the ordered list of waste disposal records and a flag for whether one is in progress, and
 * tells listeners about each step through events. StartWasteDisposal raises Starting, appends the
 * record, sets the flag and raises Started. EndWasteDisposal raises Ending, clears the flag and
 * raises Ended. Each append or end also raises WasteDisposalListChanged, unless Update has
 * detached the model; in that case the notice is dropped, and one is given when Update reattaches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dalvaria.WasteOnBoard.Model.WasteDisposal
{
    [Serializable]
    public class WasteDisposalModel
    {
        #region Fields

        /// <summary>
        /// The list reference is readonly and, in this class, the list is only appended to;
        /// GroupedWasteDisposal hands out copies and Last reads its final element.
        /// </summary>
        private readonly List<WasteDisposalInformation> _wasteDisposals;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)] private bool _wasteDisposalInProgress;

        /// <summary>
        /// NonSerialized, like the other handler fields: subscribers are not written with the
        /// model, so after deserialization these fields are null until code subscribes again, which
        /// the ?.Invoke calls allow for.
        /// </summary>
        [NonSerialized]
        [System.Diagnostics.DebuggerBrowsableAttribute(
            System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.EventHandler<Dalvaria.WasteOnBoard.Model.WasteDisposal.WasteDisposalEventArgs> _wasteDisposalStarting;

        [NonSerialized]
        [System.Diagnostics.DebuggerBrowsableAttribute(
            System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.EventHandler<Dalvaria.WasteOnBoard.Model.WasteDisposal.WasteDisposalEventArgs>
            _wasteDisposalStarted;
        [NonSerialized]
        [System.Diagnostics.DebuggerBrowsableAttribute(
            System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.EventHandler<Dalvaria.WasteOnBoard.Model.WasteDisposal.WasteDisposalEventArgs>
            _wasteDisposalEnding;

        [NonSerialized]
        [System.Diagnostics.DebuggerBrowsableAttribute(
            System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.EventHandler<Dalvaria.WasteOnBoard.Model.WasteDisposal.WasteDisposalEventArgs>
            _wasteDisposalEnded;
        [NonSerialized]
        [System.Diagnostics.DebuggerBrowsableAttribute(
            System.Diagnostics.DebuggerBrowsableState.Never)]
        private EventHandler _wasteDisposalListChanged;
        /// <summary>
        /// While detached, list changes are not told to listeners (the list is being edited).
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)] private bool _detached;
        #endregion

        #region Constructors

        public WasteDisposalModel()
        {
            _wasteDisposals = new List<WasteDisposalInformation>();
        }

        #endregion
        #region Public events
        public event EventHandler<BackEndActionStartedEventArgs> BackEndActionStarted
        {
            add { }
            remove { }
        }
        public event EventHandler BackEndActionStopped
        {
            add { }
            remove { }
        }
        /// <summary>
        /// Custom accessors combine the handler into, or remove it from, the private NonSerialized
        /// field above.
        /// </summary>
        public event EventHandler<WasteDisposalEventArgs> WasteDisposalStarting
        {
            add { _wasteDisposalStarting += value; }
            remove { _wasteDisposalStarting -= value; }
        }
        public event EventHandler<WasteDisposalEventArgs> WasteDisposalStarted
        {
            add { _wasteDisposalStarted += value; }
            remove { _wasteDisposalStarted -= value; }
        }
        public event EventHandler<WasteDisposalEventArgs> WasteDisposalEnding
        {
            add { _wasteDisposalEnding += value; }
            remove { _wasteDisposalEnding -= value; }
        }
        public event EventHandler<WasteDisposalEventArgs> WasteDisposalEnded
        {
            add { _wasteDisposalEnded += value; }
            remove { _wasteDisposalEnded -= value; }
        }
        public event EventHandler WasteDisposalListChanged
        {
            add { _wasteDisposalListChanged += value; }
            remove { _wasteDisposalListChanged -= value; }
        }
        #endregion
        #region Properties

        public WasteDisposalInformation Last
        {
            // Gives null for an empty list instead of indexing at -1; otherwise it is the record
            // most recently appended.
            get { return _wasteDisposals.Count == 0 ? null : _wasteDisposals[_wasteDisposals.Count - 1]; }
        }

        /// <summary>
        /// The disposals in time order (the order they were added), the default grouping of the list.
        /// </summary>
        public List<WasteDisposalInformation> GroupedWasteDisposal
        {
            // Builds a new list on each read: adding to or removing from it leaves the model
            // untouched, but the records are the same objects, so edits to them are shared.
            get { return new List<WasteDisposalInformation>(_wasteDisposals); }
        }

        public bool WasteDisposalListEditMode { get; set; }

        public bool WasteDisposalInProgress
        {
            get { return _wasteDisposalInProgress; }
            set { _wasteDisposalInProgress = value; }
        }
        #endregion
        #region Public Methods

        public void StartWasteDisposal(WasteDisposalInformation information)
        {
            // Starting fires before the record is in the list, so its handlers still see the
            // previous Last; Started fires after the flag is set, so its handlers see
            // WasteDisposalInProgress as true.
            _wasteDisposalStarting?.Invoke(this, new WasteDisposalEventArgs(information));
            AddInformation(information);
            _wasteDisposalInProgress = true;
            OnWasteDisposalStarted(information);
        }

        public void AddInformation(WasteDisposalInformation info)
        {
            // Appends without checking for null or duplicates, so the same record can appear
            // twice.
            _wasteDisposals.Add(info);
            OnWasteDisposalChanged();
        }

        /// <summary>
        /// Detaching stops list-changed events until the next Update without detach, which attaches
        /// again and tells listeners the list may have changed meanwhile.
        /// </summary>
        public void Update(bool detach = true)
        {
            // Worked example: while attached, Update() gives reattach false and sets _detached
            // true. A later Update(false) finds _detached true and detach false, so reattach is
            // true and one list-changed event fires. Update(false) while already attached fires
            // nothing.
            var reattach = _detached && !detach;
            _detached = detach;
            if (reattach)
                OnWasteDisposalChanged();
        }

        public void OnWasteDisposalStarted(WasteDisposalInformation information)
        {
            _wasteDisposalStarted?.Invoke(this, new WasteDisposalEventArgs(information));
        }

        public void EndWasteDisposal(WasteDisposalInformation information)
        {
            // A null record is ignored: no events fire and the in-progress flag keeps its value.
            if (information == null)
                return;
            _wasteDisposalEnding?.Invoke(this, new WasteDisposalEventArgs(information));
            // Cleared between Ending and Ended, so Ending handlers still see a disposal in
            // progress and Ended handlers do not.
            _wasteDisposalInProgress = false;
            OnWasteDisposalEnded(information);
            // The record stays in the list; listeners are still told of a change unless the model
            // is detached.
            OnWasteDisposalChanged();
        }

        public void OnWasteDisposalEnded(WasteDisposalInformation information)
        {
            _wasteDisposalEnded?.Invoke(this, new WasteDisposalEventArgs(information));
        }

        /// <summary>
        /// Remarks to check when a route starts: a waste disposal that is still in progress.
        /// </summary>
        public System.Threading.Tasks.Task<List<string>> USCheckSentences()
        {
            var sentences = new List<string>();
            if (_wasteDisposalInProgress)
                sentences.Add("A waste disposal is still in progress.");
            // Returns an already completed task whose list is empty, or holds the single sentence
            // when a disposal is in progress.
            return System.Threading.Tasks.Task.FromResult(sentences);
        }

        public void OnWasteDisposalChanged()
        {
            // While detached, the notice is dropped, not queued; Update(false) makes up for it
            // with a single event.
            if (!_detached)
                _wasteDisposalListChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
