/*
 * Collects the message ids that a server answer acknowledges.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    internal static class Ack
    {
        private static readonly char[] m_seperator = new char[] { ',' };

        /// <summary>
        /// The ids the server's answer acknowledges (its Ack elements).
        /// </summary>
        public static HashSet<string> Load(XPathDocument doc)
        {
            // Every Ack element anywhere in the document counts, and each may list several ids
            // separated by commas. Blank parts are dropped, the rest are trimmed, and repeats
            // collapse: 12, 13,,12 gives 12 and 13.
            var ids = new HashSet<string>();
            foreach (XPathNavigator ack in doc.CreateNavigator().Select("//Ack"))
                foreach (var id in ack.Value.Split(m_seperator, StringSplitOptions.RemoveEmptyEntries))
                    ids.Add(id.Trim());
            return ids;
        }
    }
}
