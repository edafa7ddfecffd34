using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using DcsBackOffice;
using Xunit;
using DcsSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal;

namespace WasteOnBoard.Tests.DataAccess
{
	public class DcsLogOnTests
	{
		/// <summary>
		/// The back-office stand-in on a free port with its sample day (truck 12, driver 7: two routes); what it
		/// prints is kept.
		/// </summary>
		internal static BackOffice StartBackOffice(StringWriter printed)
		{
			var office = new BackOffice { Log = printed };
			office.Start(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "day.xml"));
			return office;
		}

		/// <summary>A DCS message of the data file that belongs to the route (its unique id).</summary>
		internal static bool OfRoute(XElement message, string route) =>
			((string)message.Attribute("ROUTE_UNIQUE_ID") ?? (string)message.Element("ROUTE_UNIQUE_REFERENCE")) == route;

		/// <summary>The back-office sessions the tests logged on; EndMade ends them before an app starts.</summary>
		internal static readonly System.Collections.Concurrent.ConcurrentBag<Session> Made = new System.Collections.Concurrent.ConcurrentBag<Session>();

		/// <summary>
		/// Ends the sessions the tests logged on and left, as a new device has none: none of them reports (its flush to a
		/// back office that is gone), so none is saved into the store of an app started after.
		/// </summary>
		internal static void EndMade()
		{
			foreach (var made in Made)
				made.SessionDal.Disconnect();
		}

		internal static Session LogOn(string url, string truck, Func<Session, bool> done, EventHandler<StatusChangedEventArgs> statusUpdated = null, string device = "D-1",
			string route = "PAPER-S", ServerType serverType = ServerType.ClearAfvalris)
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(new DcsSessionDal(serverType, url, device));
			Made.Add(session);
			session.StatusUpdated += statusUpdated;
			session.MultipleRouteFounded += (s, e) => e.SelectedRoute = e.Routes.Single(r => r.Number == route);
			session.StartLogIn(new DeviceLoginInfo { TruckNo = truck, DriverId = "7" });
			for (int i = 0; i < 200 && !done(session); i++)
				Thread.Sleep(50);
			return session;
		}

		[Fact]
		public void ALogOnTakesTheChosenRouteWithItsJobsAndTheLogOffEndsTheShift()
		{
			var printed = new StringWriter();
			// driver 7 has a shift of truck 14 too: the first route alone
			var day = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "day.xml"));
			var shift = new XElement(day.Element("SHIFT"));
			shift.SetAttributeValue("TRUCK", "14");
			shift.Elements().Where(m => OfRoute(m, "5002")).Remove();
			day.Add(shift);
			var file = Path.GetTempFileName();
			day.Save(file);
			using (var office = new BackOffice { Log = printed })
			{
				office.Start(0, file);
				var session = LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);

				Assert.Equal(SessionStatus.NotYetKnown, session.Status);
				Assert.Equal("BX-104-K", session.TruckPlateNumber);
				Assert.Equal("PAPER-S - Paper, south", Assert.Single(session.Routes).DisplayName);
				Assert.Equal(new[] { "9101", "9102", "9103" }, session.Jobs.Select(j => j.JobNumber));
				Assert.Equal(new[] { "Southbridge School", "Print Shop Ink", "Town Hall Southbridge" }, session.Jobs.Select(j => j.CustName));
				Assert.Contains("truck 12 -> 101 RequestStartShiftMessage", printed.ToString());

				// the route cancelled before any runs ends nothing
				var ended = false;
				WasteOnBoard.Helper.RouteProcessHelper.CancelRoute(session.Routes[0], session, () => ended = true);
				Assert.False(ended);
				Assert.Equal(Route.RouteState.NotStarted, session.Routes[0].CurrentState);

				// the route state changed by the route's id starts that route
				session.LastLocation = new Dalvaria.WasteOnBoard.Model.Location.LocationData(52.3412, 4.9185);
				var started = false;
				WasteOnBoard.Helper.RouteProcessHelper.ChangeRouteState(session, session.Routes[0].RouteUniqueId, "test", false, () => started = true);
				Assert.True(started);
				Assert.True(session.TryStartRoute(session.Routes[0]));
				session.FinishRun(1300);
				session.LogOff(false, true);

				Assert.Equal(SessionStatus.LoggedOffSucc, session.Status);
				Assert.Contains("truck 12 -> 22 StartRouteMessage ROUTE_UNIQUE_ID=5002", printed.ToString());
				Assert.Contains("truck 12 -> 119 EndShiftMessage", printed.ToString());

				// logged on again with the other truck: its one route, not the last log-on's too
				session.StartLogIn(new DeviceLoginInfo { TruckNo = "14", DriverId = "7" });
				for (int i = 0; i < 200 && session.Status != SessionStatus.NotYetKnown; i++)
					Thread.Sleep(50);
				Assert.Equal("REST-N - Residual waste, north", Assert.Single(session.Routes).DisplayName);
			}
			File.Delete(file);
		}

		/// <summary>A log-on cancelled (as a licence refusal does) while its try runs drops the try's result.</summary>
		[Fact]
		public void ALogOnCancelledWhileItsTryRunsTakesNoRouteOrJobs()
		{
			var printed = new StringWriter();
			using (var office = StartBackOffice(printed))
			{
				var session = LogOn(office.Url, "12", s => {
					if (s.Status == SessionStatus.LoggingIn)
						s.CancelLogIn();
					return printed.ToString().Contains("queued for truck 12");
				});
				Thread.Sleep(1000);

				Assert.Equal(SessionStatus.Init, session.Status);
				Assert.Empty(session.Jobs);
			}
		}

		/// <summary>A newer version the back office names comes with its address: the manifest a required upgrade gets.</summary>
		[Fact]
		public void TheUpdateCheckGivesTheNewerVersionWithItsAddress()
		{
			using (var office = StartBackOffice(new StringWriter()))
			{
				office.LatestVersion = "2.5";
				var check = new Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Updates.UpdateCheckFeature(() => new DcsSessionDal(ServerType.ClearAfvalris, office.Url, "D-1"));

				var latest = check.GetLatestVersion();

				Assert.Equal("2.5", latest.Version);
				Assert.StartsWith("itms-services://?action=download-manifest&url=" + office.Url + "manifest.jspa?", latest.Url);
				Assert.EndsWith("%26version=2.5", latest.Url);
			}
		}

		[Fact]
		public void AnUnknownTruckIsRejectedWithTheBackOfficesReason()
		{
			using (var office = StartBackOffice(new StringWriter()))
			{
				StatusChangedEventArgs rejected = null;
				var session = LogOn(office.Url, "13", s => rejected != null, (s, e) => { if (e.NewStatus == SessionStatus.Rejected) rejected = e; });

				Assert.Equal(SessionStatus.Rejected, session.Status);
				Assert.Equal("No shift today for truck 13, driver 7", rejected.Message);
				Assert.Empty(session.Jobs);
				Assert.False(session.DeviceBlocked);
			}
		}

		[Fact]
		public void ADeviceTheBackOfficeListsAsInactiveIsRefusedAndBlocked()
		{
			using (var office = StartBackOffice(new StringWriter()))
			{
				var session = LogOn(office.Url, "12", s => s.Status == SessionStatus.Rejected, device: "IPAD-9");

				Assert.True(session.DeviceBlocked);
			}
		}
	}
}
