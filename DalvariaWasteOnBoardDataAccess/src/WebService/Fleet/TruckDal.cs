/*
 * Maps one truck row from the truck-tracker service onto a Truck model.
 * FleetManagerSessionDal.GetTruckList calls Parse once per row on a single shared instance.
 */
#region Usings

using System.Data.SqlClient;
using System.Globalization;
using System.Web.Services.Protocols;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.DataAccess.Xml;
using Dalvaria.WasteOnBoard.DataAccess.TruckTracker;
using Dalvaria.WasteOnBoard.Model.Login;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.WebService.Fleet
{
    public class TruckDal
    {
        #region Constructors

        private TruckDal()
        {
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Created on first read and then reused; it holds no per-call state.
        /// </summary>
        public static TruckDal Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new TruckDal();

                return s_instance;
            }
        }

        #endregion

        #region Fields

        private static CultureInfo s_cultureEnAu;
        private static TruckDal s_instance;

        #endregion

        #region Parsing

        public void Parse(GetTrucksData_TrucksDataRow rawData, Truck truck)
        {
            truck.TruckNo = rawData.TruckNo;
            truck.DriverNo = rawData.DriverNo;
            truck.DriverName = rawData.DriverName;
            truck.RouteNo = rawData.RouteNo;
            truck.ServCodes = rawData.ServCodes;
            truck.LiftType = rawData.LiftType;
            truck.LogoffReason = rawData.LogoffReason;
            truck.MDTNo = rawData.MDTNo;
            // a truck is logged on until the service gives the reason it logged off
            truck.IsLoggedOn = string.IsNullOrEmpty(rawData.LogoffReason);
            // The location is set only when both coordinates are present; otherwise the truck
            // keeps whatever location it had. GeocodeY is passed to LocationData first and
            // GeocodeX second.
            if (rawData.GeocodeX != null && rawData.GeocodeY != null)
                truck.Location = new Model.Location.LocationData((double)rawData.GeocodeY.Value, (double)rawData.GeocodeX.Value);
        }

        #endregion

        #region Logging

        private static string LogSource = null;

        #endregion
    }
}
