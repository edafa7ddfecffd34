#region Usings

using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    /// <summary>
    /// Shared helpers for reading server XML.
    /// </summary>
    internal static class Helpers
    {
        #region Static fields

        private static string LogSource;

        #endregion

        #region Fields

        /// <summary>
        /// Remembers which column names have already been reported missing, keyed by name.
        /// </summary>
        private static Dictionary<string, bool> _missingColumns = null;

        #endregion

        #region Columns

        /// <summary>
        /// The text of the row's column; null when the row has no such column.
        /// </summary>
        public static string Text(XPathNavigator row, string column)
        {
            var node = row.SelectSingleNode(column);
            return node == null ? null : node.Value;
        }

        /// <summary>
        /// The row's column as a number (invariant culture); 0 when the row has no such column.
        /// </summary>
        public static double Number(XPathNavigator row, string column)
        {
            var text = Text(row, column);
            return string.IsNullOrEmpty(text) ? 0 : double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
