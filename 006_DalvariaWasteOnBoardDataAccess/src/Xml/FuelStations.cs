#region Usings

using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using Dalvaria.WasteOnBoard.Model;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    /// <summary>
    /// Reads fuel stations from server XML.
    /// </summary>
    public static class FuelStations
    {
        #region Fields

        private static string LogSource = null;

        #endregion

        #region Load

        /// <summary>
        /// Adds the fuel stations in doc to items.
        /// </summary>
        public static void Load(List<FuelStation> items, XPathDocument doc)
        {
        }

        #endregion
    }
}
