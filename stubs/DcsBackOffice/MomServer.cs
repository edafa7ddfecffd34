// Part of the DCS back-office stand-in: the message server's (MOM) SOAP service as the app's DalvariaWasteOnBoardDataAccess MomServer
// MomApiService calls it, at MomServicePath: AuthenticateIosDevice (a log-on, as on the conventional
// server), RetrieveStickyAlerts (the data file's sticky notes), RegisterLog, RegisterError and
// RegisterFeedback (printed). The conventional server's REST adapter takes the same calls as adapter
// methods: cmom.retrievestickyalerts (the device's key as an XML string, the alerts as an XML array),
// cmom.registerlog and cmom.registererror (the zipped log file, base64) and cmom.registerfeedback.
// Each call prints one line.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.DataAccess.MomServer;

namespace DcsBackOffice
{
	public partial class BackOffice
	{
		public const string MomServicePath = "/service/MomApi";

		[Route(MomServicePath)]
		private void MomService(HttpListenerContext context)
		{
			var envelope = ReadXml(context);
			var operation = SoapOperation(envelope);
			var device = Field(operation, "deviceId");
			switch (operation.Name.LocalName)
			{
				case "AuthenticateIosDevice":
					WriteSoapResult(context, envelope, operation, SessionInformation(operation.Elements().First()));
					return;
				case "RetrieveStickyAlerts":
					var alerts = StickyAlerts(device);
					Print(string.Format("sticky alerts for {0}: {1}", device, alerts.Length));
					var serializer = new XmlSerializer(typeof(StickyAlert), new XmlRootAttribute("alerts") { Namespace = operation.Name.NamespaceName });
					WriteSoapAnswer(context, envelope, operation, alerts.Select(alert => Serialized(serializer, alert)).ToArray());
					return;
				case "RegisterLog":
					var lines = operation.Elements().Where(e => e.Name.LocalName == "logs").ToList();
					Print(string.Format("log of {0}: {1} lines{2}", device, lines.Count,
						string.Concat(lines.Take(3).Select(l => " | " + Field(l, "Level") + " " + Field(l, "Source") + ": " + Field(l, "Message")))));
					break;
				case "RegisterError":
					Print(string.Format("error of {0} at {1}: {2} {3}", device, Field(operation, "created"), Field(operation, "type"), Field(operation, "message")));
					break;
				case "RegisterFeedback":
					Print(string.Format("feedback from {0}: rating {1}: {2}", device, Field(operation, "rating"), Field(operation, "comment")));
					break;
				default:
					Print("no operation " + operation.Name.LocalName + " at " + MomServicePath);
					context.Response.StatusCode = 500;
					return;
			}
			WriteSoapAnswer(context, envelope, operation);
		}

		[Route("/rest/clear/adapter?p=cmom.retrievestickyalerts")]
		private void RestStickyAlerts(HttpListenerContext context)
		{
			var device = (string)new XmlSerializer(typeof(string)).Deserialize(context.Request.InputStream);
			var alerts = StickyAlerts(device);
			Print(string.Format("sticky alerts for {0}: {1}", device, alerts.Length));
			WriteXml(context, Serialized(new XmlSerializer(typeof(StickyAlert[])), alerts));
		}

		[Route("/rest/clear/adapter?p=cmom.registerlog")]
		[Route("/rest/clear/adapter?p=cmom.registererror")]
		private void RestLogFile(HttpListenerContext context)
		{
			var request = ReadXml(context);
			var zip = Convert.FromBase64String(Field(request, "file"));
			using (var archive = new ZipArchive(new MemoryStream(zip)))
			{
				var files = archive.Entries.Select(entry =>
				{
					using (var reader = new StreamReader(entry.Open()))
						return string.Format("{0} {1} lines", entry.FullName, reader.ReadToEnd().Split('\n').Count(l => l.Trim().Length > 0));
				});
				Print(string.Format("{0} of {1}: {2}, {3} bytes: {4}", request.Name.LocalName == "RegisterLog" ? "log file" : "error file",
					Field(request, "deviceId"), Field(request, "fileName"), zip.Length, string.Join(", ", files)));
			}
			WriteXml(context, new XElement("ok"));
		}

		[Route("/rest/clear/adapter?p=cmom.registerfeedback")]
		private void RestFeedback(HttpListenerContext context)
		{
			var request = ReadXml(context);
			Print(string.Format("feedback from {0}: rating {1}: {2}", Field(request, "deviceId"), Field(request, "rating"), Field(request, "comment")));
			WriteXml(context, new XElement("ok"));
		}

		/// <summary>
		/// The data file's sticky notes (STICKY_NOTES) for the truck or device the login screen asks with.
		/// </summary>
		private StickyAlert[] StickyAlerts(string device)
		{
			return Day.Elements("STICKY_NOTES").Elements("NOTE").Where(note => (string)note.Attribute("TRUCK") == device)
				.Select(note => new StickyAlert
				{
					Id = (string)note.Attribute("ID"),
					Title = note.Value.Trim(),
					Priority = (StickyAlertPriority)Enum.Parse(typeof(StickyAlertPriority), (string)note.Attribute("PRIORITY") ?? "Medium"),
					PrioritySpecified = true
				}).ToArray();
		}

		private static XElement Serialized(XmlSerializer serializer, object value)
		{
			var document = new XDocument();
			using (var writer = document.CreateWriter())
				serializer.Serialize(writer, value);
			return document.Root;
		}

		/// <summary>
		/// The operation's response element holding the given elements (none for an operation without result).
		/// </summary>
		private static void WriteSoapAnswer(HttpListenerContext context, XElement envelope, XElement operation, params XElement[] answer)
		{
			var soap = envelope.Name.Namespace;
			WriteXml(context, new XElement(soap + "Envelope", new XElement(soap + "Body",
				new XElement(operation.Name.Namespace + (operation.Name.LocalName + "Response"), answer))));
		}
	}
}
