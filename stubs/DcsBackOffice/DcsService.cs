// Part of the DCS back-office stand-in: the conventional server as the app's DalvariaWasteOnBoardDataAccess DirectSoap REST transport
// calls it. The REST adapter takes cmom.authenticate (the device information as XML) and
// cmom.postqueue (a DCS_MESSAGES document whose SESSION attribute is the session key). A shift request
// (RequestStartShift 101) is answered from the data file; `send FILE` queues the DCS messages of a file.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace DcsBackOffice
{
	public partial class BackOffice
	{
		/// <summary>
		/// The version the update check of a log-on is answered with; none: no upgrade is offered.
		/// </summary>
		public string LatestVersion { get; set; }

		[Route("/rest/clear/adapter?p=cmom.authenticate")]
		private void RestAuthenticate(HttpListenerContext context)
		{
			var device = ReadXml(context);
			WriteXml(context, new XElement(device.Name.Namespace + "IosSessionInformation", SessionInformation(device)));
		}

		[Route("/rest/clear/adapter?p=cmom.postqueue")]
		private void RestPostQueue(HttpListenerContext context)
		{
			WriteXml(context, PostQueue(ReadXml(context)));
		}

		private XElement PostQueue(XElement document)
		{
			return new XElement("DCS_MESSAGES", Exchange((string)document.Attribute("SESSION"), DcsMessages(document)));
		}

		/// <summary>
		/// Logs the device on and gives the fields of its session information, in the namespace of the device
		/// information's fields: the new session key, and the upgrade when a latest version is set. A device the
		/// data file lists as INACTIVE_DEVICE is refused (DeviceInactive) instead.
		/// </summary>
		private List<XElement> SessionInformation(XElement device)
		{
			var ns = device.Elements().Select(e => e.Name.Namespace).FirstOrDefault() ?? device.Name.Namespace;
			if (Day.Elements("INACTIVE_DEVICE").Any(d => (string)d.Attribute("ID") == Field(device, "DeviceId")))
			{
				Print(string.Format("device {0} is inactive: refused", Field(device, "DeviceId")));
				return new List<XElement> { new XElement(ns + "RejectReason", "DeviceInactive") };
			}
			var session = LogOn(Field(device, "DeviceId"), Field(device, "TruckNumber"), Field(device, "DriverId"));
			var fields = new List<XElement> { new XElement(ns + "SessionKey", session.Key) };
			if (LatestVersion != null)
				fields.Add(new XElement(ns + "Upgrade", new XElement(ns + "Version", LatestVersion)));
			return fields;
		}

		/// <summary>
		/// The shift of the session's truck and driver in the data file (a SHIFT without DRIVER is any
		/// driver's): its DCS messages go out as they stand; with none, the rejection (102) does.
		/// </summary>
		[Message(101)]
		private void RequestStartShift(DeviceSession session, XElement request)
		{
			var shift = Day.Elements("SHIFT").FirstOrDefault(s => (string)s.Attribute("TRUCK") == session.TruckNumber
				&& ((string)s.Attribute("DRIVER") ?? session.DriverId) == session.DriverId);
			var messages = shift == null ? new List<XElement>() : DcsMessages(shift).ToList();
			if (messages.Count == 0)
				messages.Add(new XElement("DCS_MESSAGE", new XAttribute("MESSAGE_TYPE", 102),
					new XElement("REJECT_REASON", string.Format("No shift today for truck {0}, driver {1}", session.TruckNumber, session.DriverId))));
			Queue(session, messages);
		}

		[Command("send")]
		private void Send(string file)
		{
			var session = LoggedOnDevice;
			if (session == null)
				Print("send: no device is logged on");
			else
				Queue(session, DcsMessages(XElement.Load(file)));
		}
	}
}
