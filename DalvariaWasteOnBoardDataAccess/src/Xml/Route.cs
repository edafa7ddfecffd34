/*
 * Builds routes from a server answer and gives each route its jobs from the same answer.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Checklist;
using Dalvaria.WasteOnBoard.Model.Attachment;
using PolylineEncoder;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    public static class Route
    {
        #region Fields

        private static string LogSource = null;

        #endregion

        #region "Load"

        #region Load routes

        public static void Load(List<Model.Route> routes, System.Xml.XPath.XPathDocument doc)
        {
            Load(routes, doc, null);
        }

        public static void Load(List<Model.Route> routes, System.Xml.XPath.XPathDocument doc, Model.Session session)
        {
            // One Route element a row under Routes; the routes' jobs stand under Jobs, each naming
            // its route by RouteId, and go to their route in their sequence.
            var jobs = new JobCollection();
            // All jobs of the answer are read once, before any route.
            Job.Load(session, jobs, "Jobs", doc);
            // The key attribute of the Session element goes to every route; without it the routes
            // get a null SessionKey.
            var key = doc.CreateNavigator().SelectSingleNode("//Session/@key");
            foreach (XPathNavigator row in doc.CreateNavigator().Select("//Routes/Route"))
            {
                var route = new Model.Route
                {
                    RouteUniqueId = (int)Helpers.Number(row, "RouteUniqueId"),
                    Number = Helpers.Text(row, "Number"),
                    ShiftNumber = Helpers.Text(row, "ShiftNumber"),
                    DisplayName = Helpers.Text(row, "DisplayName"),
                    Sequence = (int)Helpers.Number(row, "Sequence"),
                    SessionKey = key == null ? null : key.Value
                };
                // Jobs whose RouteId matches no route are placed nowhere. A route's jobs come in
                // ascending Sequence, with ties kept in document order: sequences 3, 1, 2 come out
                // as 1, 2, 3.
                route.Jobs.AddRange(jobs.Where(j => j.RouteId == route.RouteUniqueId).OrderBy(j => j.Sequence));
                routes.Add(route);
            }
        }

        #endregion

        #endregion
    }
}
