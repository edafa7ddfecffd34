using System.Xml;
using System.Xml.XPath;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Attachment;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.Checklist;

namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    /// <summary>
    /// Builds model jobs from server XML.
    /// </summary>
    internal static class Job
    {
        #region Load

        /// <summary>
        /// Public entry point. It always reads the "Processes" node.
        /// </summary>
        public static void Load(Model.Session session, JobCollection jobs, XPathDocument doc)
        {
            // The node name is passed explicitly so the private overload can be reused for other
            // job lists.
            Load(session, jobs, "Processes", doc);
        }

        private static void Load(Model.Session session,
            JobCollection jobs, string processName, XPathDocument doc)
        {
        }

        #endregion
    }
}
