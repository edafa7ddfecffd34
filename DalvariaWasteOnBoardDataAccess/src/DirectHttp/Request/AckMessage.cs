/*
 * Acknowledgement request: carries the acknowledged id in AckId, with the session key and an empty
 * process name passed to Message.
 */
#region Usings

using System;
using System.Xml.Serialization;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class AckMessage : Message
    {
        #region Constructors

        public AckMessage(string sessionKey, string ackId)
            : base(sessionKey, "")
        {
            AckId = ackId;
        }

        #endregion

        #region Properties

        public string AckId { get; private set; }

        #endregion
    }
}
