/*
 * Root object of the session index file: SessionManager writes and reads the whole entry list with
 * XmlSerializer.
 */
namespace Dalvaria.WasteOnBoard.DataAccess
{
    using System;
    using System.Collections.Generic;

    using System.Xml.Serialization;

    [Serializable]
    public class SessionInfoIndex
    {
        #region Constructors

        public SessionInfoIndex()
        {
        }

        #endregion

        #region Fields

        public List<SessionInfo> InfoItems;

        #endregion
    }
}
