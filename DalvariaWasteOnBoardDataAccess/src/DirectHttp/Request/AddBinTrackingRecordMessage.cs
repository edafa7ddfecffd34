/*
 * Bin-tracking request with the BINTRACK process name, built from the session key, a bin and one
 * of its movements.
 */
using System;
using System.Xml;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.BinTracking;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class AddBinTrackingRecordMessage : Message
    {
        private bool m_canBeReset = false;
        /// <summary>
        /// Bin and record are NonSerialized: a message read back by binary deserialization has both
        /// null, while CanBeReset is kept.
        /// </summary>
        [NonSerialized]
        private BinItem m_bin;
        [NonSerialized]
        private BinMovement m_record;

        public AddBinTrackingRecordMessage(string sessionKey, BinItem bin, BinMovement record)
            : base(sessionKey, "BINTRACK")
        {
        }

        /// <summary>
        /// Bin is left out of XML serialization; Record has no XmlIgnore and is included.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public BinItem Bin
        {
            get { return m_bin; }
            internal set { m_bin = value; }
        }

        public BinMovement Record
        {
            get { return m_record; }
            internal set { m_record = value; }
        }

        public bool CanBeReset
        {
            set { m_canBeReset = value; }
        }

        #region SendNotification

        internal override void OnBeforeSend()
        {
        }

        internal override void OnSendFailed(Exception error)
        {
        }

        #endregion

        #region Logging

        private static string LogSource = null;

        #endregion
    }
}
