/*
 * Request with the ERROR process name that reports an error code for one item of a queue. The
 * three values are set once in the constructor and are read-only afterwards.
 */
using System;
using Dalvaria.WasteOnBoard.Model;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class ErrorMessage : Message
    {
        #region Constructors

        public ErrorMessage(string sessionKey, string queueId, string itemId, string errorCode)
            : base(sessionKey, "ERROR")
        {
            QueueId = queueId;
            ItemId = itemId;
            ErrorCode = errorCode;
        }

        #endregion

        #region Properties

        public string QueueId { get; private set; }

        public string ItemId { get; private set; }

        public string ErrorCode { get; private set; }

        #endregion
    }
}
