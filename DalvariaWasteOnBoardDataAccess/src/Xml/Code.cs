using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;
using System.Security.Cryptography;

namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    /// <summary>
    /// Reads code lists from server XML.
    /// </summary>
    public static class Code
    {
        /// <summary>
        /// nodeName selects which code list in the document is loaded into codes.
        /// </summary>
        public static void Load(List<Model.Code> codes, XPathDocument doc, string nodeName)
        {
            // One Code element a row under the list's element: Id and Description.
            foreach (XPathNavigator row in doc.CreateNavigator().Select("//" + nodeName + "/Code"))
                codes.Add(new Model.Code(Helpers.Text(row, "Id"), Helpers.Text(row, "Description")));
        }

        /// <summary>
        /// Loads the action codes into the session.
        /// </summary>
        public static void LoadActionCodes(Model.Session session, XPathDocument doc)
        {
            // The codes a job is failed with.
            session.FailureCodes = new List<Model.Code>();
            Load(session.FailureCodes, doc, "FailureCodes");
        }
    }
}
