/*
 * Data-access contract for the fleet manager session: a settable server URL and login info, plus
 * calls that fetch the manager login and trucks, send messages to drivers, list related jobs and
 * online attachments, and download one attachment.
 */
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace Dalvaria.WasteOnBoard.Model.Fleet
{
	public interface IFleetManagerSessionDal
	{
		string ServerUrl { get; set; }
		ManagerLoginInfo LoginInfo { get; set; }

		string GetManagerLoginInfo();
		string GetTruckList(List<Truck> trucks);
		string SendMessagesToDrivers(List<Truck> trucks, DriverMessage message);
		string GetRelatedJobs(Session session, string jobNumber, out List<RelatedJob> relatedJobs);
		/// <summary>
		/// The five attachment list calls differ only in the lookup key: customer id, job number,
		/// vehicle, route name or company id; each takes a session key and returns the list through
		/// its out parameter.
		/// </summary>
		string GetOnlineAttachmentListByCustomerId(string sessionKey, string custId, out List<OnlineAttachment> list);
		string GetOnlineAttachmentListByJobNumber(string sessionKey, string jobNumber, out List<OnlineAttachment> list);
		string GetOnlineAttachmentListByVehicle(string sessionKey, string truckNum, out List<OnlineAttachment> list);
		string GetOnlineAttachmentListByRouteName(string sessionKey, string routeName, out List<OnlineAttachment> list);
		string GetOnlineAttachmentListByCompanyId(string sessionKey, string companyId, out List<OnlineAttachment> list);
		string DownloadOnlineAttachment(string sessionKey, OnlineAttachment attachment);
	}
}
