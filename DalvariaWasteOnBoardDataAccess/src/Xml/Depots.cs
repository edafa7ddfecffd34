/*
 * Appends one Depot to the caller's list per Depot element, with its text columns and coordinates.
 */
#region Usings

using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using Dalvaria.WasteOnBoard.Model;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    public static class Depots
    {
        #region Static

        private static string LogSource = null;

        #endregion

        #region Load

        public static void Load(List<Depot> items, XPathDocument doc)
        {
            // One Depot element a row, under the Depots element.
            foreach (XPathNavigator row in doc.CreateNavigator().Select("//Depots/Depot"))
            {
                // A missing or empty coordinate becomes 0. Text that is not an invariant-culture
                // number makes Helpers.Number throw and stops the load.
                items.Add(new Depot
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
