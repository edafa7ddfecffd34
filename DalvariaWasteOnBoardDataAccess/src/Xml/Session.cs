/*
 * Applies the Session element of a server answer to a Model.Session: the driver name, the truck
 * plate, the server time, and the service, waste, bin and material code lists.
 */
#region Usings

using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Data.SqlClient;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.Attachment;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using Dalvaria.WasteOnBoard.Model.Login;
using Dalvaria.WasteOnBoard.Model.Checklist;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    public static class Session
    {
        #region Fields

        public static readonly string DocNamespace = null;

        private static string LogSource;

        private static Dictionary<string, int> m_serviceOrder;

        #endregion

        #region Load

        public static void Load(System.Xml.XPath.XPathDocument doc, Model.Session session)
        {
            // The Session element: the driver's name and the truck's plate as columns, the session's
            // code lists (service, waste and bin types, weighing protocols) beside it.
            var row = doc.CreateNavigator().SelectSingleNode("//Session");
            // Without a Session element nothing is changed, the code lists included.
            if (row == null)
                return;
            if (session.LoginInfo != null)
                session.LoginInfo.DriverName = Helpers.Text(row, "DriverName") ?? session.LoginInfo.DriverName;
            session.TruckPlateNumber = Helpers.Text(row, "TruckPlateNumber") ?? session.TruckPlateNumber;
            LoadServiceTypes(session, doc);
            LoadServerTime(session, doc);
            // Each list is replaced by a new one, which is empty when its element is absent.
            session.WasteTypes = new List<Model.Code>();
            Code.Load(session.WasteTypes, doc, "WasteTypes");
            session.BinTypes = new List<Model.Code>();
            Code.Load(session.BinTypes, doc, "BinTypes");
            session.MaterialCodes = new List<Model.Code>();
            Code.Load(session.MaterialCodes, doc, "MaterialCodes");
        }

        private static void LoadServiceTypes(Model.Session session, System.Xml.XPath.XPathDocument doc)
        {
            // One ServiceType row each: Code, Description and Type (a ServiceTypeType name).
            var types = new List<ServiceType>();
            foreach (XPathNavigator row in doc.CreateNavigator().Select("//ServiceTypes/ServiceType"))
            {
                ServiceTypeType type;
                // Names are matched case-sensitively; a missing or unknown Type gives
                // ServiceTypeType.Unknown.
                if (!System.Enum.TryParse(Helpers.Text(row, "Type"), out type))
                    type = ServiceTypeType.Unknown;
                types.Add(new ServiceType(Helpers.Text(row, "Code"), Helpers.Text(row, "Description"), type));
            }
            session.ServiceTypes = types;
        }

        public static void LoadServerTime(Model.Session session, System.Xml.XPath.XPathDocument doc)
        {
            var time = doc.CreateNavigator().SelectSingleNode("//Session/ServerTime");
            // Parsed in the invariant culture. Text that cannot be read throws FormatException,
            // and a missing element leaves ServerTime unchanged.
            if (time != null)
                session.ServerTime = System.DateTime.Parse(time.Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
