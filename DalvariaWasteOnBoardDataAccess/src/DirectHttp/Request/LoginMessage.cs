/*
 * Log-in request with the LOGIN process name; it is created with an empty session key, unlike the
 * requests built from a session.
 */
#region Usings

using System;
using System.Xml.Serialization;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request
{
    [Serializable]
    internal class LoginMessage : Message
    {
        #region Constructors

        public LoginMessage(Model.DeviceLoginInfo userInfo, Model.Session unfinishedPrevSession)
            : base("", "LOGIN")
        {
        }

        #endregion
    }
}
