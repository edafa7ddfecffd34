using System.Xml;
using System.Xml.XPath;

namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    /// <summary>
    /// Parses server acknowledgements from XML.
    /// </summary>
    internal static class Ack
    {
        /// <summary>
        /// Acknowledged ids arrive as one comma-separated list.
        /// </summary>
        private static readonly char[] m_seperator = new char[] { ',' };
    }
}
