using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Checklist;


namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    /// <summary>
    /// Reads checklists from server XML.
    /// </summary>
    public static class Checklist
    {
        #region Fields
        #endregion

        #region Load

        /// <summary>
        /// Loads the job checklist groups into groups.
        /// </summary>
        public static void LoadJobChecklist(List<CheckItemGroup> groups, XPathDocument doc)
        {
        }

        /// <summary>
        /// Loads the run checklist into the session.
        /// </summary>
        public static void LoadRunChecklist(Model.Session session, XPathDocument doc)
        {
        }
        #endregion
    }
}
