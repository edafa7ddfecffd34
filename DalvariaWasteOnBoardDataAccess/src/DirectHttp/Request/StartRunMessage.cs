using System;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    /// <summary>
    /// Request with the "STARTRUN" process name. session must not be null, because its Key is read
    /// in the base call.
    /// </summary>
    [Serializable]
    internal class StartRunMessage : Message
    {
        public StartRunMessage(Model.Session session)
            : base(session.Key, "STARTRUN")
        {
        }
    }
}
