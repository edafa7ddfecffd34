/*
 * Two event-argument types. MomEndpointClosedEventArgs carries a SocketRocket status code and a
 * reason text, which the constructor sets once and callers can only read. SessionManager declares
 * a nested SessionEventArgs whose constructor takes a SessionInfo.
 */
using System;
using Dalvaria.WasteOnBoard.DataAccess.ClearMobile;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM.Transport;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Transport;
using Dalvaria.WasteOnBoard.DataAccess.Helpers;
using Dalvaria.WasteOnBoard.DataAccess.MomServer;
using Dalvaria.WasteOnBoard.DataAccess.BravoZaLicenseManagement;
using Dalvaria.WasteOnBoard.Util.Config;
using Dalvaria.WasteOnBoard.Util.Debugging;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectMOM.Transport
{
    #region Public classes

    public class MomEndpointClosedEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Both values are stored as given, without checks, so reason may be null.
        /// </summary>
        public MomEndpointClosedEventArgs(Square.SocketRocket.StatusCode code, String reason)
        {
            Code = code;
            Reason = reason;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The private setters mean only code inside this class can assign these values, and here
        /// only the constructor does.
        /// </summary>
        public Square.SocketRocket.StatusCode Code { get; private set; }
        public String Reason { get; private set; }

        #endregion
    }

    #endregion
}

namespace Dalvaria.WasteOnBoard.DataAccess
{
    #region Public classes

    public class SessionManager
    {
        #region Public classes

        /// <summary>
        /// Because this type is nested, callers outside refer to it as
        /// SessionManager.SessionEventArgs.
        /// </summary>
        public class SessionEventArgs : EventArgs
        {
            #region Constructors

            public SessionEventArgs(SessionInfo info)
            {
            }

            #endregion
        }

        #endregion
    }

    #endregion
}
