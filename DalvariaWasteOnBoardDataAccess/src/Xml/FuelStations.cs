/*
 * Appends one FuelStation to the caller's list per FuelStation element, with its text columns and
 * coordinates.
 */
#region Usings

using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using Dalvaria.WasteOnBoard.Model;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    public static class FuelStations
    {
        #region Fields

        private static string LogSource = null;

        #endregion

        #region Load

        public static void Load(List<FuelStation> items, XPathDocument doc)
        {
            // One FuelStation element a row, under the FuelStations element.
            foreach (XPathNavigator row in doc.CreateNavigator().Select("//FuelStations/FuelStation"))
            {
                // A missing or empty coordinate becomes 0. Text that is not an invariant-culture
                // number makes Helpers.Number throw and stops the load.
                items.Add(new FuelStation
                {
                    Id = Helpers.Text(row, "Id"),
                    Name = Helpers.Text(row, "Name"),
                    Address = Helpers.Text(row, "Address"),
                    Latitude = Helpers.Number(row, "Latitude"),
                    Longitude = Helpers.Number(row, "Longitude")
                });
            }
        }

        #endregion
    }
}
