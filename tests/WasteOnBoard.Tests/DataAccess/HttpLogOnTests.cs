/*
 * Runs the HTTP DAL against a local back office started on the sample day. First the back office
 * demands a newer app version, and the test checks that LogIn fails with the upgrade details. The
 * test then clears the demand and shortens the DAL's send interval through reflection. Finally it
 * goes through StartLogIn and StartRun, polling until the status and the sent STARTRUN line show
 * up.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using DcsBackOffice;
using Dalvaria.WasteOnBoard.Model;
using Xunit;
using HttpSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectHttp.SessionDal;

namespace WasteOnBoard.Tests.DataAccess
{
	public class HttpLogOnTests
	{
		[Fact]
		public void AnOutdatedAppIsRefusedTheOlderFormsLogOnAndToldItsUpgradeAndTheAppInUseKeepsTheCodesAndSendsOnItsTimer()
		{
			var printed = new StringWriter();
			using (var office = new BackOffice { Log = printed })
			{
				office.Start(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "day.xml"));
				var dal = new HttpSessionDal { ServerUrl = office.Url, RequestTimeout = 5000 };
				var session = new Session(dal, new DeviceLoginInfo { DriverId = "7", PinNumber = "1234", TruckNo = "12" });

				office.LatestVersion = "9.9";
				// Calls the DAL directly, without the session, to see the refusal and its upgrade
				// details.
				var outdated = dal.LogIn(session.LoginInfo);
				Assert.False(outdated.Success);
				Assert.True(outdated.UpgradeRequired);
				Assert.Equal("9.9", outdated.Upgrade.Version);
				Assert.Equal("Version 9.9 of the app is required", outdated.Error.Message);

				// the log-on as the older form starts it; the timer's minute shortened
				office.LatestVersion = null;
				typeof(HttpSessionDal).GetField("m_interval", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dal, 200);
				session.StartLogIn(session.LoginInfo);
				// with no VIR report yet, a log-on that succeeded leaves the status not yet known
				for (int i = 0; i < 100 && session.Status != SessionStatus.NotYetKnown; i++)
					Thread.Sleep(50);
				Assert.Equal(new[] { "Bin not put out", "Access blocked" }, session.FailureCodes.Select(c => c.Description));
				session.StartRun(12345, DateTime.Now);
				// STARTRUN is sent on the DAL's timer, so the log is polled the same way until it
				// appears.
				for (int i = 0; i < 100 && !printed.ToString().Contains("http truck 12 -> STARTRUN"); i++)
					Thread.Sleep(50);
				Assert.Contains("http truck 12 -> STARTRUN OdoMeter=12345", printed.ToString());
				// Disposes the DAL before the back office is closed.
				dal.Dispose();
			}
		}
	}
}
