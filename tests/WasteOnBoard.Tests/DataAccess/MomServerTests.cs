/*
 * Runs a session over the message-server (MOM) transport against a back office started in-process
 * by DcsLogOnTests.StartBackOffice. That back office prints what it receives and does into a
 * StringWriter, and the tests read that text as their record of the traffic. Each server test
 * starts the back office's message server, logs a session on, and drives it through model calls.
 * Because the traffic runs on its own, the tests poll either the session status or the printed
 * text in bounded sleep loops. The last test needs no server: a message goes to flat JSON and is
 * read back through the instance the type manager makes, and a JSON array becomes a DCS_MESSAGES
 * XML document.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Dalvaria.WasteOnBoard.DataAccess.DirectMOM.Transport;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.Model.Questionnaire;
using Newtonsoft.Json;
using Xunit;
using DcsSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal;

namespace WasteOnBoard.Tests.DataAccess
{
	public class MomServerTests
	{
		[Fact]
		public void TheMessageServerLogsOnOverItsWebsocketAndGivesTheStickyNotes()
		{
			var printed = new StringWriter();
			// The using block disposes the back office, and with it its message server, even when
			// an assertion fails.
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				office.StartMom(0);
				// Installs a default SynchronizationContext on the test thread before the session
				// is built, as the model tests also do.
				SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
				var session = new Session(new DcsSessionDal(ServerType.Mom, office.MomUrl, "D-1"));
				DcsLogOnTests.Made.Add(session);

				// The sticky notes for truck 12 are asked for before any log-on, and .Result
				// blocks until the task ends. Assert.Single fails unless exactly one note comes
				// back.
				var note = Assert.Single(session.ReceiveStickyNotes("12").Result);
				Assert.Equal("Brake check at the depot before the first run", note.Title);

				// When a log-on yields several routes, the handler must set SelectedRoute. Single
				// throws if no route, or more than one route, is numbered PAPER-S.
				session.MultipleRouteFounded += (s, e) => e.SelectedRoute = e.Routes.Single(r => r.Number == "PAPER-S");
				// a refused log-on, then one under a new key on its own websocket
				foreach (var truck in new[] { "13", "12" })
				{
					session.StartLogIn(new DeviceLoginInfo { TruckNo = truck, DriverId = "7" });
					// Each log-on is given at most 200 × 50 ms, which is 10 s, to reach
					// NotYetKnown (accepted) or Rejected. Truck 13's wait ends on Rejected, and
					// truck 12's wait ends on NotYetKnown.
					for (int i = 0; i < 200 && session.Status != SessionStatus.NotYetKnown && session.Status != SessionStatus.Rejected; i++)
						Thread.Sleep(50);
				}

				Assert.Equal("BX-104-K", session.TruckPlateNumber);
				Assert.Equal(new[] { "9101", "9102", "9103" }, session.Jobs.Select(j => j.JobNumber));
				// The printed log shows that truck 12 got its own websocket and that its
				// start-shift message, type 101, went over it.
				Assert.Contains("MOM websocket opened for truck 12", printed.ToString());
				Assert.Contains("truck 12 -> 101 RequestStartShiftMessage", printed.ToString());
				// the acceptance's nested parts came over as JSON objects and arrays
				Assert.Equal("Northfield depot", Assert.Single(session.Depots).Name);
				// The cast throws unless the questionnaire's only question is a ListQuestion, so
				// this also checks the question's type.
				Assert.Equal(new[] { "Yes", "No" }, ((ListQuestion)session.Questionnaires.Single().Questions.Single()).Answers.Select(a => a.Value));

				// the back office ends the key: it closes the websocket (1008) and the session expires
				office.Execute("expire");
				// Waits up to 10 s for the expiry to reach the session, because the websocket
				// close arrives asynchronously.
				for (int i = 0; i < 200 && session.Status != SessionStatus.Expired; i++)
					Thread.Sleep(50);
				Assert.Equal(SessionStatus.Expired, session.Status);
			}
		}

		/// <summary>
		/// Over the message server as over the conventional form: a co-driver joins with the number and name the
		/// confirmation carries, a job's picture goes once with its bytes, and the back office's refusal of an exchange's
		/// set-up container is the exchange's.
		/// </summary>
		[Fact]
		public void ACoDriverJoinsAPictureGoesOnceAndAContainerIsRefusedOverTheMessageServer()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				office.StartMom(0);
				// LogOn waits until its predicate holds; here that means the log-on was accepted
				// on route REST-N over the message server.
				var session = DcsLogOnTests.LogOn(office.MomUrl, "12", s => s.Status == SessionStatus.NotYetKnown, route: "REST-N", serverType: ServerType.Mom);
				Assert.True(session.TryStartRoute(session.Routes[0]));

				var added = new ManualResetEventSlim();
				session.DriversTeam.CoDriverAdded += (s, e) => added.Set();
				session.DriversTeam.AddCoDriver(new Dalvaria.WasteOnBoard.Model.DriversTeam.Driver(2, 8, null, false));
				// The event handler sets the gate, and Wait gives the back office's confirmation
				// up to 10 s to arrive.
				Assert.True(added.Wait(10000));
				Assert.Equal("8 Ann Helper", Assert.Single(session.DriversTeam.ValidCoDrivers).DisplayName);

				var job = session.Jobs.Single(j => j.JobNumber == "9003");
				session.StartJob(job);
				var photo = Path.GetTempFileName();
				// A five-byte picture file; the printed DATA value checked below has to carry
				// exactly these bytes.
				File.WriteAllBytes(photo, new byte[] { 0xFF, 0xD8, 1, 2, 3 });
				// A fresh folder, unique by its GUID, so attachments from other runs cannot be
				// counted.
				session.AttachmentDataPath = Path.Combine(Path.GetTempPath(), "wob-mom-" + Guid.NewGuid().ToString("N"));
				Exception error;
				session.AddPictureAttachmentTo(job, photo, out error);
				Assert.True(((DcsSessionDal)session.SessionDal).Flush());
				// Two flushes must both succeed. The second one must not send the picture again,
				// and the single-line assertion below proves that.
				Assert.True(((DcsSessionDal)session.SessionDal).Flush());
				// taken in at the back office's next half second
				for (int i = 0; i < 40 && !printed.ToString().Contains("-> 300 RawFileMessage"); i++)
					Thread.Sleep(50);
				// One more second covers more than one of the back office's half-second intakes,
				// so a duplicate send would show in the log before the count.
				Thread.Sleep(1000);
				// Splits the log on '\n' and requires exactly one line carrying a type-300 message
				// with TYPE=1 and the picture's data.
				Assert.Single(printed.ToString().Split('\n'), l => l.Contains("-> 300 RawFileMessage") && l.Contains("TYPE=1 DATA=/9gBAgM="));

				var exchange = new ContainerExchange(job) { SetUpContainer = "SK-9999" };
				session.TryValidContainerExchange(exchange);
				// RejectReason holds an integer, so the enum value is cast for the comparison. The
				// back office refused SK-9999 as the set-up container.
				Assert.Equal((int)RejectReason.SetupContainer, exchange.RejectReason);
			}
		}

		[Fact]
		public void ADcsMessageTravelsAsFlatJsonAndReadsBackThroughItsOwnReader()
		{
			var sent = new MessageToMobileMessage { MessageText = "Call the office", TextType = MessageType.Broadcast, Title = "Depot", SendTime = new DateTime(2026, 5, 4, 3, 2, 1, DateTimeKind.Utc) };
			var json = MomMessage.ToJson(sent);
			// The JSON is flat, with MESSAGE_TYPE first (6 for this message) and an unset
			// MESSAGE_ID written as null.
			Assert.StartsWith("{\"MESSAGE_TYPE\":6,\"MESSAGE_ID\":null", json);

			// The reader side builds an empty message from its type code alone and lets it fill
			// itself from the JSON.
			var received = (IJsonSerializable)DcsMessageTypeManager.CreateMessage(6);
			using (var reader = new JsonTextReader(new StringReader(json)))
				received.ReadJson(reader);
			var message = Assert.IsType<MessageToMobileMessage>(received);
			// Both times are taken to UTC before comparing, so the check holds whatever
			// DateTimeKind the reader gives back.
			Assert.Equal(new object[] { "Call the office", MessageType.Broadcast, "Depot", sent.SendTime.Value.ToUniversalTime() },
				new object[] { message.MessageText, message.TextType, message.Title, message.SendTime.Value.ToUniversalTime() });

			// the back office's side: the text as a DCS_MESSAGES document, its messages acknowledged by their ids
			var shift = MomMessage.ToXml("[" + MomMessage.ToJson(new RequestStartShiftMessage { Driver1Number = "007", OdoInput = 12 }) + "]");
			var element = XElement.Parse(shift.Xml).Elements("DCS_MESSAGE").Single();
			// Field names become upper-case elements, the type becomes an attribute, and "007"
			// keeps its leading zeros because it travels as text.
			Assert.Equal(new[] { "101", "007", "12" }, new[] { (string)element.Attribute("MESSAGE_TYPE"), (string)element.Element("DRIVER1_NUMBER"), (string)element.Element("ODO_INPUT") });
		}
	}
}
