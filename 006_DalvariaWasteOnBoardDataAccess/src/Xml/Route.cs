#region Usings

using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Checklist;
using Dalvaria.WasteOnBoard.Model.Attachment;
using PolylineEncoder;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    /// <summary>
    /// Builds model routes from server XML.
    /// </summary>
    public static class Route
    {
        #region Fields

        private static string LogSource = null;

        #endregion

        #region "Load"

        #region Load routes

        /// <summary>
        /// Loads routes when there is no session context. The null session is forwarded to the full
        /// overload.
        /// </summary>
        public static void Load(List<Model.Route> routes, System.Xml.XPath.XPathDocument doc)
        {
            Load(routes, doc, null);
        }

        /// <summary>
        /// session may be null when called through the two-argument overload.
        /// </summary>
        public static void Load(List<Model.Route> routes, System.Xml.XPath.XPathDocument doc, Model.Session session)
        {
        }

        #endregion

        #endregion
    }
}
