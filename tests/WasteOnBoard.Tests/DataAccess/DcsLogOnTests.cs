using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.DataAccess.MomServer;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using Xunit;
using DcsSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal;

namespace WasteOnBoard.Tests.DataAccess
{
	public class DcsLogOnTests
	{
		/// <summary>
		/// A DCS back office: the device authentication gets a session key; a shift request of truck T1
		/// gets the acceptance with two routes of their own truck schedules, their orders and lines;
		/// any other truck gets the rejection.
		/// </summary>
		static string BackOffice(XElement request, string truck)
		{
			if (request.Name.LocalName == "IosDeviceInformation")
			{
				var text = new StringWriter();
				using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
					new XmlSerializer(typeof(IosSessionInformation)).Serialize(writer, new IosSessionInformation { SessionKey = "K-1" });
				return text.ToString();
			}
			if (!request.Elements("DCS_MESSAGE").Any(m => (string)m.Attribute("MESSAGE_TYPE") == "101"))
				return "<DCS_MESSAGES/>";
			if (truck != "T1")
				return Messages(new RejectStartShiftMessage { RejectReason = "Unknown truck " + truck });
			return Messages(new AcceptStartShiftMessage { PlateNum = "AB-12" },
				new RouteMessage { RouteUniqueIdReference = 1, RouteCode = "R1", RouteDescription = "North", TruckScheduleUniqueIdReference = "S1" },
				new RouteMessage { RouteUniqueIdReference = 2, RouteCode = "R2", RouteDescription = "South", TruckScheduleUniqueIdReference = "S2" },
				new OrderMessage { OrderUniqueIdReference = 10, RouteUniqueIdReference = 1, CustomerName = "Bakery", NavAddressName = "Main St 1" },
				new OrderMessage { OrderUniqueIdReference = 20, RouteUniqueIdReference = 2, CustomerName = "School", NavAddressName = "Lane 2" },
				new OrderLineMessage { OrderLineUniqueIdReference = 101, OrderUniqueIdReference = 10, RouteUniqueIdReference = 1, SequenceNumber = 1 },
				new OrderLineMessage { OrderLineUniqueIdReference = 202, OrderUniqueIdReference = 20, RouteUniqueIdReference = 2, SequenceNumber = 2 },
				new OrderLineMessage { OrderLineUniqueIdReference = 201, OrderUniqueIdReference = 20, RouteUniqueIdReference = 2, SequenceNumber = 1 });
		}

		static string Messages(params DcsMessage[] messages)
		{
			var text = new StringWriter();
			using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				writer.WriteStartElement("DCS_MESSAGES");
				foreach (IXmlSerializable message in messages)
				{
					writer.WriteStartElement("DCS_MESSAGE");
					message.WriteXml(writer);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			return text.ToString();
		}

		static Session LogOn(string url, string truck, Func<Session, bool> done, EventHandler<StatusChangedEventArgs> statusUpdated = null)
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(new DcsSessionDal(ServerType.ClearAfvalris, url, "D-1"));
			session.StatusUpdated += statusUpdated;
			session.MultipleRouteFounded += (s, e) => e.SelectedRoute = e.Routes.Single(r => r.Number == "R2");
			session.StartLogIn(new DeviceLoginInfo { TruckNo = truck, DriverId = "42" });
			for (int i = 0; i < 200 && !done(session); i++)
				Thread.Sleep(50);
			return session;
		}

		static XElement Sent(HttpSessionDalTests.LocalBackOffice office, string number)
		{
			lock (office.Received)
				return office.Received.SelectMany(d => d.Elements("DCS_MESSAGE")).FirstOrDefault(m => (string)m.Attribute("MESSAGE_TYPE") == number);
		}

		[Fact]
		public void ALogOnTakesTheChosenRouteWithItsJobsAndTheLogOffEndsTheShift()
		{
			using (var office = new HttpSessionDalTests.LocalBackOffice(doc => BackOffice(doc, "T1")))
			{
				var session = LogOn(office.Url, "T1", s => s.Status == SessionStatus.NotYetKnown);

				Assert.Equal(SessionStatus.NotYetKnown, session.Status);
				Assert.Equal("K-1", session.Key);
				Assert.Equal("AB-12", session.TruckPlateNumber);
				Assert.Equal("R2", Assert.Single(session.Routes).Number);
				Assert.Equal(new[] { "201", "202" }, session.Jobs.Select(j => j.JobNumber));
				Assert.All(session.Jobs, j => Assert.Equal("School", j.CustName));
				Assert.Equal("42", (string)Sent(office, "101").Attribute("DRIVER1_NUMBER"));

				Assert.True(session.TryStartRoute(session.Routes[0]));
				session.FinishRun(1300);
				session.LogOff(false, true);

				Assert.Equal(SessionStatus.LoggedOffSucc, session.Status);
				Assert.Equal("2", (string)Sent(office, "22").Attribute("ROUTE_UNIQUE_ID"));
				Assert.Equal("1300", (string)Sent(office, "119").Attribute("ODO_INPUT"));
			}
		}

		[Fact]
		public void ARefusedShiftIsRejectedWithTheBackOfficesReason()
		{
			using (var office = new HttpSessionDalTests.LocalBackOffice(doc => BackOffice(doc, "T9")))
			{
				StatusChangedEventArgs rejected = null;
				var session = LogOn(office.Url, "T9", s => rejected != null, (s, e) => { if (e.NewStatus == SessionStatus.Rejected) rejected = e; });

				Assert.Equal(SessionStatus.Rejected, session.Status);
				Assert.Equal("Unknown truck T9", rejected.Message);
				Assert.Empty(session.Jobs);
			}
		}
	}
}
