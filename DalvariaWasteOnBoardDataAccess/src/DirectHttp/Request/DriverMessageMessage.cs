/*
 * Sends a driver message with the REPLY process name and requires the server's acknowledgement.
 */
using System;
using Dalvaria.WasteOnBoard.Model;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class DriverMessageMessage : Message
    {
        private DriverMessage m_driverMessage;

        public DriverMessageMessage(string sessionKey, DriverMessage msg)
            : base(sessionKey, "REPLY")
        {
            m_driverMessage = msg;
            RequireAckFromServer = true;
        }

        #region Ack From Server

        /// <summary>
        /// Runs when GotAck is set to true and marks the wrapped driver message Delivered.
        /// </summary>
        protected override void OnGotAckFromServer()
        {
            m_driverMessage.Status = DriverMessageStatus.Delivered;
        }

        #endregion
    }
}
