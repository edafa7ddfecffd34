/*
 * Holds what is known of a job linked to another job number; only the linked number is fixed at
 * construction, and the rest is filled in through setters. AllowedToBeCancelled combines the job's
 * status with whether CancelledByMe was set.
 */
using System;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model
{
    /// <summary>
    /// A job linked to another job number, with its status and waste type, as the back office
    /// lists it.
    /// </summary>
    [Serializable]
    public class RelatedJob
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _relatedToJobNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _jobNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _routeNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private JobStatus _jobStatus;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _wasteType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _wasteTypeDesc;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _cancelledByMe;

        /// <summary>
        /// The link target is set only here; its setter is private.
        /// </summary>
        public RelatedJob(string relatedTo)
        {
            RelatedToJobNumber = relatedTo;
        }

        public string RelatedToJobNumber
        {
            get
            {
                return _relatedToJobNumber;
            }
            private set
            {
                _relatedToJobNumber = value;
            }
        }
        
        public string JobNumber
        {
            get
            {
                return _jobNumber;
            }
            set
            {
                _jobNumber = value;
            }
        }

        public string RouteNumber
        {
            get
            {
                return _routeNumber;
            }
            set
            {
                _routeNumber = value;
            }
        }

        /// <summary>
        /// Setting it changes AllowedToBeCancelled at once, since that is computed on every read.
        /// </summary>
        public JobStatus JobStatus
        {
            get
            {
                return _jobStatus;
            }
            set
            {
                _jobStatus = value;
            }
        }

        /// <summary>
        /// False once the job is completed or failed, or after CancelledByMe is set to true; e.g. a
        /// NotStarted job gives true until CancelledByMe = true, then false.
        /// </summary>
        public bool AllowedToBeCancelled
        {
            get
            {
                return _jobStatus != JobStatus.Completed && _jobStatus != JobStatus.Failed && !_cancelledByMe;
            }
        }

        /// <summary>
        /// Stored in the _wasteType field; WasteTypeDesc is a separate field and is not derived
        /// from it.
        /// </summary>
        public string WasteTypeId
        {
            get
            {
                return _wasteType;
            }
            set
            {
                _wasteType = value;
            }
        }

        public string WasteTypeDesc
        {
            get
            {
                return _wasteTypeDesc;
            }
            set
            {
                _wasteTypeDesc = value;
            }
        }

        /// <summary>
        /// Write-only: its value is read back only through AllowedToBeCancelled.
        /// </summary>
        public bool CancelledByMe
        {
            set
            {
                _cancelledByMe = value;
            }
        }
    }
}
