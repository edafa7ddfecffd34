/*
 * Holds an alert attached to a job: its type, which can be set but not read back here, its
 * severity status and its message text, all settable after the parameterless constructor.
 */
using System;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model
{
    [Serializable]
    public class JobAlert
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private JobAlertTypes _alertType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _message;

        public JobAlert()
        {
        }
        
        public JobAlertTypes AlertType
        {
            set
            {
                _alertType = value;
            }
        }

        /// <summary>
        /// Defaults to Information, the first enum value, until set.
        /// </summary>
        public JobAlertStatus Status { get; set; }

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
            }
        }
    }

    /// <summary>
    /// How serious an alert is; error alerts make Job.HasError true.
    /// </summary>
    public enum JobAlertStatus
    {
        Information,
        Error
    }
}
