#region Usings

using System;
using System.Xml.Serialization;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    /// <summary>
    /// Request with the "LOGOFF" process name for the given session.
    /// </summary>
    [Serializable]
    internal class LogoffMessage : Message
    {
        #region Fields

        /// <summary>
        /// True when the logoff was triggered by the app rather than chosen by the driver.
        /// </summary>
        private bool m_autoLogoff;

        #endregion

        #region Constructors

        /// <summary>
        /// session must not be null: its Key is read before the constructor body runs.
        /// </summary>
        public LogoffMessage(Model.Session session, bool isAutoLogoff)
            : base(session.Key, "LOGOFF")
        {
            m_autoLogoff = isAutoLogoff;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only, so the flag can be changed after construction but is only read inside the
        /// class.
        /// </summary>
        public bool AutoLogoff
        {
            set { m_autoLogoff = value; }
        }

        #endregion
    }
}
