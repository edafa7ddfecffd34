// Part of the DCS back-office stand-in: the back office's fleet services, as the app's DalvariaWasteOnBoardDataAccess
// WebService/Fleet/FleetManagerSessionDal calls them over SOAP. The truck tracking service at TruckTrackerPath
// (DalvariaWasteOnBoardDataAccess TruckTracker proxy) takes GetTrucksData (a row a TRUCK of the data file's FLEET).
// The MDT web API at MdtWebApiPath (DalvariaWasteOnBoardDataAccess MdtWebApi proxy) takes the device's session key and answers
// getLinkedBookings (the LINKED_BOOKINGs of a booking, the job's number), getAttachmentList (the ATTACHMENTs of
// an owner: FROM Booking, Customer, Vehicle, Route or Company, and its ID) and getAttachment (one's file, its
// text the content). Each call received is printed on one line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.DataAccess.MdtWebApi;
using Dalvaria.WasteOnBoard.DataAccess.TruckTracker;

namespace DcsBackOffice
{
	public partial class BackOffice
	{
		public const string TruckTrackerPath = "/TruckTracking/TruckTracker.asmx";
		public const string MdtWebApiPath = "/MdtWebApi/MDTWebAPI.asmx";

		private XElement Fleet
		{
			get { return Day.Element("FLEET") ?? new XElement("FLEET"); }
		}

		[Route(TruckTrackerPath)]
		private void TruckTracker(HttpListenerContext context)
		{
			var envelope = ReadXml(context);
			var operation = SoapOperation(envelope);
			switch (operation.Name.LocalName)
			{
				case "GetTrucksData":
					var trucks = Fleet.Elements("TRUCK").ToList();
					Print(string.Format("fleet GetTrucksData device: {0} trucks", trucks.Count));
					XNamespace row = Namespace(typeof(GetTrucksData_TrucksDataRow));
					WriteSoapResult(context, envelope, operation, trucks.Select(t => new XElement(operation.Name.Namespace + "GetTrucksData_TrucksDataRow",
						Values(row, t, "TruckNo=NO", "DriverNo=DRIVER_NO", "DriverName=DRIVER_NAME", "RouteNo=ROUTE", "MDTNo=MDT", "LogoffReason=LOGOFF_REASON",
							"LiftType=LIFT_TYPE", "ServCodes=SERV_CODES", "GeocodeX=LONGITUDE", "GeocodeY=LATITUDE"))));
					break;
				default:
					Print("no operation " + operation.Name.LocalName + " at " + TruckTrackerPath);
					context.Response.StatusCode = 500;
					break;
			}
		}

		[Route(MdtWebApiPath)]
		private void MdtWebApi(HttpListenerContext context)
		{
			var envelope = ReadXml(context);
			var operation = SoapOperation(envelope);
			DeviceSession session;
			lock (m_syncRoot)
				m_sessions.TryGetValue(Field(operation, "SessionKey") ?? "", out session);
			if (session == null)
			{
				Print(string.Format("fleet {0}: unknown session {1}", operation.Name.LocalName, Field(operation, "SessionKey")));
				throw new UnauthorizedAccessException("unknown session");
			}
			var ns = operation.Name.Namespace;
			switch (operation.Name.LocalName)
			{
				case "getLinkedBookings":
					var bookings = Fleet.Elements("LINKED_BOOKING").Where(b => (string)b.Attribute("BOOKING") == Field(operation, "BookingNo")).ToList();
					Print(string.Format("fleet truck {0} -> getLinkedBookings {1}: {2} linked", session.TruckNumber, Field(operation, "BookingNo"), bookings.Count));
					XNamespace booking = Namespace(typeof(getLinkedBookings_ttBookingsRow));
					WriteSoapResult(context, envelope, operation, bookings.Select(b => new XElement(ns + "getLinkedBookings_ttBookingsRow",
						Values(booking, b, "booking_no=NO", "route_no=ROUTE", "truck_no=TRUCK", "waste_type=WASTE_TYPE", "serv_desc=SERVICE", "trans_status=STATUS"))));
					break;
				case "getAttachmentList":
					var listed = Attachments(operation, "AttID").ToList();
					Print(string.Format("fleet truck {0} -> getAttachmentList {1} {2}: {3} attachments", session.TruckNumber, Field(operation, "AttFrom"), Field(operation, "AttID"), listed.Count));
					XNamespace item = Namespace(typeof(getAttachmentList_ttAttachmentListRow));
					WriteSoapResult(context, envelope, operation, listed.Select(a => new XElement(ns + "getAttachmentList_ttAttachmentListRow",
						Values(item, a, "UniqueKey=KEY", "DocName=NAME", "FileType=TYPE", "FileName=FILE"), new XElement(item + "FileSize", Encoding.UTF8.GetByteCount(a.Value)))));
					break;
				case "getAttachment":
					var file = Attachments(operation, null).Where(a => (string)a.Attribute("KEY") == Field(operation, "UniqueKey")).ToList();
					Print(string.Format("fleet truck {0} -> getAttachment {1} {2}: {3}", session.TruckNumber, Field(operation, "UniqueKey"), Field(operation, "FileName"),
						file.Count == 0 ? "none" : Encoding.UTF8.GetByteCount(file[0].Value) + " bytes"));
					XNamespace content = Namespace(typeof(getAttachment_ttAttachmentRow));
					WriteSoapResult(context, envelope, operation, file.Select(a => new XElement(ns + "getAttachment_ttAttachmentRow",
						Values(content, a, "UniqueKey=KEY", "DocName=NAME", "FileType=TYPE", "FileName=FILE"), new XElement(content + "File", Convert.ToBase64String(Encoding.UTF8.GetBytes(a.Value))))));
					break;
				default:
					Print("no operation " + operation.Name.LocalName + " at " + MdtWebApiPath);
					context.Response.StatusCode = 500;
					break;
			}
		}

		/// <summary>
		/// The data file's attachments of the owner kind the call names (and of its id, when the field is named).
		/// </summary>
		private IEnumerable<XElement> Attachments(XElement operation, string idField)
		{
			return Fleet.Elements("ATTACHMENT").Where(a => (string)a.Attribute("FROM") == Field(operation, "AttFrom")
				&& (idField == null || (string)a.Attribute("ID") == Field(operation, idField)));
		}

		/// <summary>
		/// The elements of a row, "Member=ATTRIBUTE" each, for the attributes the data element has.
		/// </summary>
		private static IEnumerable<XElement> Values(XNamespace ns, XElement data, params string[] members)
		{
			return members.Select(m => m.Split('=')).Where(m => data.Attribute(m[1]) != null).Select(m => new XElement(ns + m[0], (string)data.Attribute(m[1])));
		}

		private static string Namespace(Type row)
		{
			return ((XmlTypeAttribute)Attribute.GetCustomAttribute(row, typeof(XmlTypeAttribute))).Namespace;
		}
	}
}
