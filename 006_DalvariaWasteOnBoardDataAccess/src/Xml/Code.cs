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
        }

        /// <summary>
        /// Loads the action codes into the session.
        /// </summary>
        public static void LoadActionCodes(Model.Session session, XPathDocument doc)
        {
        }
    }
}
