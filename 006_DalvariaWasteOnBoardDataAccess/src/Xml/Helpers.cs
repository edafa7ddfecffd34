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
    }
}
