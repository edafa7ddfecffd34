/*
 * Points the app's licence check at the back office through WOB_LICENSE_URL and the configs. It
 * checks that a log-on started before the licence answer is rejected with InvalidDeviceId without
 * the office ever seeing a log-on. It then gives the app a second session that is already logged
 * in and waits for it to be logged off. The finally block undoes each global change (licence
 * session, feature, configs, environment variable) so later tests do not inherit them.
 */
using System;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using WasteOnBoard.Tests.DataAccess;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class LicenceRefusalTests
	{
		/// <summary>
		/// Exposes CreateSession through Launch so the test can create the app's session objects
		/// without a full app start.
		/// </summary>
		class App : AppDelegateCommon
		{
			public void Launch() => CreateSession();
		}

		[Fact]
		public void ALicenceRefusalStopsTheLogOnBeforeTheBackOfficeHearsOfIt()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var configs = ConfigManager.Instance.Configs;
			var printed = new System.IO.StringWriter();
			var app = new App();
			using (var office = DcsLogOnTests.StartBackOffice(printed))
			{
				Environment.SetEnvironmentVariable("WOB_LICENSE_URL", office.Url + "Portal/Service/LicenseManagement/V1");
				configs.ServerUrl = office.Url;
				configs.SystemId = "SYS-1";
				try
				{
					// the log-on asked for before the licence server answers
					app.Launch();
					app.Session.StartLogIn(new DeviceLoginInfo { TruckNo = "T1", DriverId = "42" });
					app.LicenseSession.ForceCheck();
					// Polls up to 100 times at 50 ms, about five seconds, for the refusal. The
					// extra 500 ms afterwards lets any late office traffic reach printed before
					// the checks that it is absent.
					for (int i = 0; i < 100 && app.Session.StatusText != "InvalidDeviceId"; i++)
						Thread.Sleep(50);
					Thread.Sleep(500);

					Assert.Equal("InvalidDeviceId", app.Session.StatusText);
					Assert.Equal(SessionStatus.Rejected, app.Session.Status);
					Assert.Contains("refused, InvalidDeviceId", printed.ToString());
					Assert.DoesNotContain("logged on", printed.ToString());
					Assert.DoesNotContain("101", printed.ToString());

					// a session logged on elsewhere (the older login form's) is logged off once the app takes it
					var other = new Session(new Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal(ServerType.ClearAfvalris, office.Url, "D-1"));
					other.SetStatus(SessionStatus.LoginSuccessful);
					app.Session = other;
					for (int i = 0; i < 100 && other.Status != SessionStatus.LoggedOffSucc; i++)
						Thread.Sleep(50);
					Assert.Equal(SessionStatus.LoggedOffSucc, other.Status);
				}
				finally
				{
					app.LicenseSession.Dispose();
					Device.Features.Remove(Feature.LicenseManager);
					configs.SystemId = null;
					configs.ServerUrl = null;
					Environment.SetEnvironmentVariable("WOB_LICENSE_URL", null);
				}
			}
		}
	}
}
