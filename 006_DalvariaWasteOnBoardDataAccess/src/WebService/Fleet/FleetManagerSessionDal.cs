#region Usings

using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Attachment;
using Dalvaria.WasteOnBoard.Model.Location;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.DataAccess.Xml;
using Dalvaria.WasteOnBoard.DataAccess.TruckTracker;
using Dalvaria.WasteOnBoard.DataAccess.DirectHttp;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.WebService.Fleet
{
    /// <summary>
    /// Fleet manager access through the truck tracking web service.
    /// </summary>
    [Serializable]
    public class FleetManagerSessionDal : IFleetManagerSessionDal
    {
        private string m_serverUrl;

        public FleetManagerSessionDal()
        {
        }

        public string ServerUrl
        {
            get { return m_serverUrl; }
            set { m_serverUrl = value + @"/TruckTracking/TruckTracker.asmx"; }
        }

        /// <summary>
        /// Write-only from outside. Only this class reads it.
        /// </summary>
        public ManagerLoginInfo LoginInfo { set; get; }

        #region Truck tracking service

        /// <summary>
        /// Runs one call on the service; returns null, or the error's text.
        /// </summary>
        private string Call(Action<TruckTrackerService> call)
        {
            try
            {
                using (var service = new TruckTrackerService(m_serverUrl))
                    call(service);
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Logs the manager in; an empty session key from the service is a refusal.
        /// </summary>
        public string GetManagerLoginInfo()
        {
            string key = null;
            var error = Call(s => key = s.Authenticate(LoginInfo.CompanyId, LoginInfo.UserName, LoginInfo.Password));
            return error ?? (string.IsNullOrEmpty(key) ? "Login refused." : null);
        }

        /// <summary>
        /// Fills trucks with the company's trucks, one per row of the service.
        /// </summary>
        public string GetTruckList(List<Truck> trucks)
        {
            GetTrucksData_TrucksDataRow[] rows = null;
            var error = Call(s => rows = s.GetTrucksData(LoginInfo.CompanyId, LoginInfo.UserName, LoginInfo.Password));
            if (error != null)
                return error;
            foreach (var row in rows ?? new GetTrucksData_TrucksDataRow[0])
            {
                var truck = new Truck
                {
                    Index = trucks.Count,
                    TruckNo = row.TruckNo,
                    DriverNo = row.DriverNo,
                    DriverName = row.DriverName,
                    RouteNo = row.RouteNo,
                    ServCodes = row.ServCodes,
                    LiftType = row.LiftType,
                    LogoffReason = row.LogoffReason,
                    MDTNo = row.MDTNo,
                    IsLoggedOn = string.IsNullOrEmpty(row.LogoffReason),
                };
                if (row.GeocodeX != null && row.GeocodeY != null)
                    truck.Location = new LocationData((double)row.GeocodeY.Value, (double)row.GeocodeX.Value);
                trucks.Add(truck);
            }
            return null;
        }

        /// <summary>
        /// Sends the message to each truck's driver; stops at the first error.
        /// </summary>
        public string SendMessagesToDrivers(List<Truck> trucks, DriverMessage message)
        {
            return Call(s =>
            {
                foreach (var truck in trucks)
                    s.SendMessageToDrivers(LoginInfo.CompanyId, LoginInfo.UserName, LoginInfo.Password, truck.TruckNo, message.Text, message.MediaType, message.MediaData);
            });
        }

        #endregion

        #region Not offered by the truck tracking service

        // The service has no call for related jobs or online attachments: these are refused with
        // the reason, as the interface's error strings allow.

        private const string NotOffered = "The truck tracking service offers no {0}.";

        public string GetRelatedJobs(Model.Session session, string jobNumber, out List<RelatedJob> relatedJobs)
        {
            relatedJobs = new List<RelatedJob>();
            return string.Format(NotOffered, "related jobs");
        }

        public string GetOnlineAttachmentListByCustomerId(string sessionKey, string custId, out List<OnlineAttachment> list)
        {
            list = new List<OnlineAttachment>();
            return string.Format(NotOffered, "online attachments");
        }

        public string GetOnlineAttachmentListByJobNumber(string sessionKey, string jobNumber, out List<OnlineAttachment> list)
        {
            return GetOnlineAttachmentListByCustomerId(sessionKey, null, out list);
        }

        public string GetOnlineAttachmentListByVehicle(string sessionKey, string truckNum, out List<OnlineAttachment> list)
        {
            return GetOnlineAttachmentListByCustomerId(sessionKey, null, out list);
        }

        public string GetOnlineAttachmentListByRouteName(string sessionKey, string routeName, out List<OnlineAttachment> list)
        {
            return GetOnlineAttachmentListByCustomerId(sessionKey, null, out list);
        }

        public string GetOnlineAttachmentListByCompanyId(string sessionKey, string companyId, out List<OnlineAttachment> list)
        {
            return GetOnlineAttachmentListByCustomerId(sessionKey, null, out list);
        }

        public string DownloadOnlineAttachment(string sessionKey, OnlineAttachment attachment)
        {
            return string.Format(NotOffered, "online attachments");
        }

        #endregion

        #region Logging

        private static string LogSource = null;

        #endregion
    }
}
