#region Usings

using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Data.SqlClient;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.Attachment;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using Dalvaria.WasteOnBoard.Model.Login;
using Dalvaria.WasteOnBoard.Model.Checklist;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    /// <summary>
    /// Reads the login and session XML sent by the dispatch server.
    /// </summary>
    public static class Session
    {
        #region Fields

        /// <summary>
        /// XML namespace of the server session document.
        /// </summary>
        public static readonly string DocNamespace = null;

        private static string LogSource;

        /// <summary>
        /// Sort position for each service type, keyed by name.
        /// </summary>
        private static Dictionary<string, int> m_serviceOrder;

        #endregion

        #region Load

        /// <summary>
        /// Fills the session from the server login document.
        /// </summary>
        public static void Load(System.Xml.XPath.XPathDocument doc, Model.Session session)
        {
        }

        /// <summary>
        /// Reads the service types into the session.
        /// </summary>
        private static void LoadServiceTypes(Model.Session session, System.Xml.XPath.XPathDocument doc)
        {
        }

        /// <summary>
        /// Reads the server clock from the document into the session.
        /// </summary>
        public static void LoadServerTime(Model.Session session, System.Xml.XPath.XPathDocument doc)
        {
        }

        #endregion
    }
}
