/*
 * Exercises the drivers' team of a logged-on session against the back office from
 * DcsLogOnTests.StartBackOffice. It covers a driver change, releasing a co-driver, a single
 * driver's break and a team break, checking the team's state and the messages printed after each
 * flush. The last test needs no back office: it maps each activity reason, and one refuelled item,
 * to the DCS codes through a DAL instance.
 */
using System;
using System.IO;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Activity;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using Xunit;
using DcsSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal;
using DcsReason = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages.ReasonType;

namespace WasteOnBoard.Tests.DataAccess
{
	/// <summary>
	/// The team, its breaks, the vehicle's defects and the activities through the session and the DCS DAL, with
	/// the back-office stand-in's sample day (truck 12, driver 7; persons 8 and 9 known).
	/// </summary>
	public class DcsTeamTests
	{
		static Session LogOn(DcsBackOffice.BackOffice office)
		{
			var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
			Assert.True(session.TryStartRoute(session.Routes[0]));
			return session;
		}

		static void Flush(Session session) => Assert.True(((DcsSessionDal)session.SessionDal).Flush());

		[Fact]
		public void TheTeamChangesDriverAndLetsACoDriverGo()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = LogOn(office);
				var team = session.DriversTeam;
				// Adds person 8 as a co-driver, so ChangeDriver(8) has someone to switch to.
				team.AddCoDriver(new Driver(2, 8, null, false));
				var driver = team.CurrentDriver;

				// After the change, the former driver is the only valid co-driver and no change is
				// left pending.
				team.ChangeDriver(8);
				Assert.Equal("Ann Helper", team.CurrentDriver.Name);
				Assert.Same(driver, Assert.Single(team.ValidCoDrivers));
				Assert.False(team.DriverChangePending);

				// Releasing the former driver leaves one valid driver. It also sends a
				// ShiftPersonOff message for driver number 7 at driver sequence 1.
				team.RemoveCoDriver(driver);
				Flush(session);
				Assert.Equal(1, team.QuantityValidDrivers);
				Assert.Contains("truck 12 -> 110 ShiftPersonOffMessage ROUTE_UNIQUE_ID=5002", printed.ToString());
				Assert.Contains("DRIVER_SEQUENCE=1 DRIVER_NUMBER=7", printed.ToString());
			}
		}

		[Fact]
		public void ABreakEndsWithTheStartItWasRegisteredWithAndATeamBreakPairsEachMembersBreak()
		{
			var printed = new StringWriter();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				var session = LogOn(office);
				var team = session.DriversTeam;
				// The current driver is marked as in break before the break is started for the
				// selected drivers.
				team.CurrentDriver.CurrentActivity = Driver.DriverActivity.InBreak;
				team.StartBreakForSelectedDrivers(false);
				var driverBreak = team.CurrentDriverBreak;
				Assert.True(team.DriverInBreak);

				// Ending the break finishes it no earlier than it started. The end message carries
				// the start time the break was registered with, in round-trip XML format.
				team.EndBreaks(team.ValidDrivers);
				Flush(session);
				Assert.Equal(DriverBreakState.Finished, driverBreak.State);
				Assert.True(driverBreak.End >= driverBreak.Start);
				Assert.False(team.DriverInBreak);
				var lines = printed.ToString();
				Assert.Contains("truck 12 -> 122 StartBreakMessage STARTBREAK=", lines);
				Assert.Contains("truck 12 -> 123 EndBreakMessage SHIFT=", lines);
				Assert.Contains("START_TIME=" + System.Xml.XmlConvert.ToString(driverBreak.Start, System.Xml.XmlDateTimeSerializationMode.RoundtripKind), lines);

				// The team break covers both drivers. Its start and its end are each sent as a
				// pair of messages, one for the driver and one for the co-driver or helper.
				team.AddCoDriver(new Driver(2, 8, null, false));
				team.BreakRegistration(true);
				Assert.NotNull(team.CurrentTeamBreak);
				Assert.Equal(2, team.QuantityValidDriversInBreak);
				// EndAllBreaks closes the team break and empties the list of current breaks.
				team.EndAllBreaks();
				Flush(session);
				Assert.Null(team.CurrentTeamBreak);
				Assert.Empty(team.DriverBreaksCurrent);
				lines = printed.ToString();
				Assert.Contains("truck 12 -> 132 StartBreakAtHomeMessage", lines);
				Assert.Contains("truck 12 -> 191 StartBreakCodriverHomebaseMessage", lines);
				Assert.Contains("truck 12 -> 133 EndBreakAtHomeMessage", lines);
				Assert.Contains("truck 12 -> 186 EndBreakHelperMessage", lines);
			}
		}

		[Fact]
		public void EachActivityCodeIsTheOneOfTheSameNameInTheBackOfficesList()
		{
			// Built with a loopback URL only for its conversion methods.
			var dal = new DcsSessionDal(Dalvaria.WasteOnBoard.Model.Config.ServerType.ClearAfvalris, "http://127.0.0.1:1/", "D-1");
			// Every reason name must match a DCS ReasonType name with its underscores removed, so
			// each new reason needs a DCS reason of the same name.
			foreach (DefaultActivity.ActivityReasonType reason in Enum.GetValues(typeof(DefaultActivity.ActivityReasonType)))
				Assert.Equal(reason.ToString(), ((DcsReason)dal.ConvertActivityReasonTypeIntoReasonType(reason)).ToString().Replace("_", ""));
			Assert.Equal(51, dal.ConvertActivityItemRefueledItemRefueled(RefuellingActivity.ActivityItemRefueled.CoolingEngineOther));
		}
	}
}
