/*
 * Calls two back-office web services for a fleet manager. A truck tracker handles log-in, the
 * truck list and messages to drivers; an MDT web API serves linked bookings and online
 * attachments. Each call goes through Call or CallMdtWebApi, which open a client for that one
 * call, dispose it and turn any exception into its message. Public methods therefore return null
 * on success or an error text instead of throwing. Truck-tracker calls send LoginInfo with every
 * request, and MDT calls take the device's session key. ServerUrl must be set first.
 */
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
using Dalvaria.WasteOnBoard.DataAccess.MdtWebApi;
using Dalvaria.WasteOnBoard.DataAccess.DirectHttp;

#endregion

namespace Dalvaria.WasteOnBoard.DataAccess.WebService.Fleet
{
    [Serializable]
    public class FleetManagerSessionDal : IFleetManagerSessionDal
    {
        /// <summary>
        /// Full truck-tracker address, which ServerUrl returns.
        /// </summary>
        private string m_serverUrl;
        private string m_mdtWebApiUrl;

        public FleetManagerSessionDal()
        {
        }

        public string ServerUrl
        {
            get { return m_serverUrl; }
            set
            {
                // The getter returns this full address, not the base that was set: a base X gives
                // X/TruckTracking/TruckTracker.asmx and X/MdtWebApi/MDTWebAPI.asmx.
                m_serverUrl = value + @"/TruckTracking/TruckTracker.asmx";
                m_mdtWebApiUrl = value + @"/MdtWebApi/MDTWebAPI.asmx";
            }
        }

        /// <summary>
        /// Company id, user name and password, sent with every truck-tracker call; must be set
        /// before any of them.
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
                // One client per call, disposed even when the call throws. Errors raised by the
                // lambda's own code are caught and returned as text too.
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
            // The lambda captures the key. Null comes back only when the service answers with a
            // non-empty key; a thrown error's text takes precedence.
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
            // A null answer counts as no trucks. On an error the list is left as it was, since
            // rows are parsed only after a successful call.
            foreach (var row in rows ?? new GetTrucksData_TrucksDataRow[0])
            {
                // Indexes continue from the trucks already in the list: with two present, the new
                // ones get 2, 3 and so on.
                var truck = new Truck { Index = trucks.Count };
                TruckDal.Instance.Parse(row, truck);
                trucks.Add(truck);
            }
            return null;
        }

        /// <summary>
        /// Sends the message to each truck's driver; stops at the first error.
        /// </summary>
        public string SendMessagesToDrivers(List<Truck> trucks, DriverMessage message)
        {
            // All trucks go through one client. When a send throws, the trucks before it have
            // already been sent to, and the rest are skipped.
            return Call(s =>
            {
                foreach (var truck in trucks)
                    s.SendMessageToDrivers(LoginInfo.CompanyId, LoginInfo.UserName, LoginInfo.Password, truck.TruckNo, message.Text, message.MediaType, message.MediaData);
            });
        }

        #endregion

        #region Related jobs and online attachments

        // The back office's MDT web API keeps the bookings linked to a job and the files attached to
        // a booking, customer, vehicle, route or company; it takes the device's session key.

        /// <summary>
        /// Runs one call on the MDT web API; returns null, or the error's text.
        /// </summary>
        private string CallMdtWebApi(Action<MDTWebAPIService> call)
        {
            try
            {
                using (var service = new MDTWebAPIService(m_mdtWebApiUrl))
                    call(service);
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// The bookings linked to the job, each a related job of it.
        /// </summary>
        public string GetRelatedJobs(Model.Session session, string jobNumber, out List<RelatedJob> relatedJobs)
        {
            // A lambda cannot use an out parameter, so it fills this local, which is the same
            // list. On an error the list holds the bookings read before the failure.
            var found = relatedJobs = new List<RelatedJob>();
            return CallMdtWebApi(s =>
            {
                foreach (var row in s.getLinkedBookings(session.Key, jobNumber) ?? new getLinkedBookings_ttBookingsRow[0])
                {
                    JobStatus status;
                    // Status text is matched to JobStatus ignoring case; missing or unknown text
                    // gives NotStarted.
                    found.Add(new RelatedJob(jobNumber)
                    {
                        JobNumber = row.booking_no,
                        RouteNumber = row.route_no,
                        WasteTypeId = row.waste_type,
                        WasteTypeDesc = row.serv_desc,
                        JobStatus = Enum.TryParse(row.trans_status, true, out status) ? status : JobStatus.NotStarted,
                    });
                }
            });
        }

        /// <summary>
        /// The attachments kept for the owner (its kind and its id), numbered from 1.
        /// </summary>
        private string GetOnlineAttachmentList(string sessionKey, OnlineAttachmentSource from, string id, out List<OnlineAttachment> list)
        {
            var found = list = new List<OnlineAttachment>();
            return CallMdtWebApi(s =>
            {
                // The source is sent as its enum member's name, such as Customer or Booking. Index
                // is the count plus one, so the first row gets 1, and a null file size becomes 0.
                foreach (var row in s.getAttachmentList(sessionKey, from.ToString(), id) ?? new getAttachmentList_ttAttachmentListRow[0])
                    found.Add(new OnlineAttachment
                    {
                        Index = found.Count + 1,
                        Source = from,
                        RemoteUniqueKey = row.UniqueKey,
                        RemoteFilename = row.FileName,
                        DocumentName = row.DocName,
                        MimeType = row.FileType,
                        FileSizeInByte = (long)row.FileSize.GetValueOrDefault(),
                    });
            });
        }

        /// <summary>
        /// The five public lookups differ only in the source kind they pass.
        /// </summary>
        public string GetOnlineAttachmentListByCustomerId(string sessionKey, string custId, out List<OnlineAttachment> list)
        {
            return GetOnlineAttachmentList(sessionKey, OnlineAttachmentSource.Customer, custId, out list);
        }

        public string GetOnlineAttachmentListByJobNumber(string sessionKey, string jobNumber, out List<OnlineAttachment> list)
        {
            return GetOnlineAttachmentList(sessionKey, OnlineAttachmentSource.Booking, jobNumber, out list);
        }

        public string GetOnlineAttachmentListByVehicle(string sessionKey, string truckNum, out List<OnlineAttachment> list)
        {
            return GetOnlineAttachmentList(sessionKey, OnlineAttachmentSource.Vehicle, truckNum, out list);
        }

        public string GetOnlineAttachmentListByRouteName(string sessionKey, string routeName, out List<OnlineAttachment> list)
        {
            return GetOnlineAttachmentList(sessionKey, OnlineAttachmentSource.Route, routeName, out list);
        }

        public string GetOnlineAttachmentListByCompanyId(string sessionKey, string companyId, out List<OnlineAttachment> list)
        {
            return GetOnlineAttachmentList(sessionKey, OnlineAttachmentSource.Company, companyId, out list);
        }

        /// <summary>
        /// Fetches the attachment's file and writes it to its local file name.
        /// </summary>
        public string DownloadOnlineAttachment(string sessionKey, OnlineAttachment attachment)
        {
            getAttachment_ttAttachmentRow[] rows = null;
            var error = CallMdtWebApi(s => rows = s.getAttachment(sessionKey, attachment.Source.ToString(), attachment.RemoteUniqueKey, attachment.RemoteFilename));
            if (error != null)
                return error;
            // The first row that carries file bytes is used; rows without them are passed over.
            var row = rows == null ? null : Array.Find(rows, r => r.File != null);
            if (row == null)
                return "No such attachment: " + attachment.RemoteFilename;
            // Written outside CallMdtWebApi, so a failure to write the local file throws instead
            // of coming back as error text; an existing file is overwritten.
            System.IO.File.WriteAllBytes(attachment.LocalFilename, row.File);
            return null;
        }

        #endregion

        #region Logging

        private static string LogSource = null;

        #endregion
    }
}
