/*
 * Turns Job elements of a server answer into Model.Job objects appended to a JobCollection. The
 * three-argument Load reads the Processes list. Route.Load calls the other overload for the Jobs
 * list and then shares those jobs out among routes by RouteId.
 */
using System.Xml;
using System.Xml.XPath;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Attachment;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.Checklist;

namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    internal static class Job
    {
        #region Load

        public static void Load(Model.Session session, JobCollection jobs, XPathDocument doc)
        {
            // Passes Processes as the list element's name.
            Load(session, jobs, "Processes", doc);
        }

        /// <summary>
        /// One Job element a row under the list's element, its columns named as the job's members;
        /// the route's jobs of a log-on come under "Jobs", the dispatcher's changes under "Processes".
        /// </summary>
        internal static void Load(Model.Session session,
            JobCollection jobs, string processName, XPathDocument doc)
        {
            foreach (XPathNavigator row in doc.CreateNavigator().Select("//" + processName + "/Job"))
            {
                // Whole-number columns pass through Helpers.Number and a cast that drops any
                // fraction, so 3.7 becomes 3. A missing numeric column gives 0, and a missing text
                // column gives null.
                var job = new Model.Job
                {
                    JobNumber = Helpers.Text(row, "JobNumber"),
                    RouteId = (int)Helpers.Number(row, "RouteId"),
                    Sequence = (int)Helpers.Number(row, "Sequence"),
                    ServiceDescription = Helpers.Text(row, "ServiceDescription"),
                    CustId = Helpers.Text(row, "CustId"),
                    CustName = Helpers.Text(row, "CustName"),
                    CustAddress1 = Helpers.Text(row, "CustAddress1"),
                    CustCity = Helpers.Text(row, "CustCity"),
                    CustZip = Helpers.Text(row, "CustZip"),
                    ContainerNumber = Helpers.Text(row, "ContainerNumber"),
                    ContainerDesc = Helpers.Text(row, "ContainerDesc"),
                    ContainersToService = (int)Helpers.Number(row, "ContainersToService"),
                    WasteType = Helpers.Text(row, "WasteType"),
                    GeoLatitude = Helpers.Number(row, "GeoLatitude"),
                    GeoLongitude = Helpers.Number(row, "GeoLongitude")
                };
                // Written in the invariant culture, so the display text does not vary with the
                // device's culture.
                job.SequenceDisplay = job.Sequence.ToString(System.Globalization.CultureInfo.InvariantCulture);
                jobs.Add(job);
            }
        }

        #endregion
    }
}
