using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using WasteOnBoard.Tests.DataAccess;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class LicenceRefusalTests
	{
		class App : AppDelegateCommon
		{
			public void Launch() => CreateSession();
		}

		/// <summary>
		/// A licence server that refuses every device, as the licence service answers.
		/// </summary>
		static HttpListener RefusingLicenceServer(out string url)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			var listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			Task.Run(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext ctx;
					try { ctx = listener.GetContext(); } catch (Exception) { return; }
					var body = System.Text.Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
						+ "<VerifyLicenseResponse xmlns=\"http://schemas.licensing.example/portal/license-management/v1\"><VerifyLicenseResult>"
						+ "<Type xmlns=\"http://schemas.datacontract.org/2004/07/USH.Domain.Services.LicenseManagement.V1\">InvalidDeviceId</Type>"
						+ "</VerifyLicenseResult></VerifyLicenseResponse></s:Body></s:Envelope>");
					ctx.Response.ContentType = "text/xml; charset=utf-8";
					ctx.Response.OutputStream.Write(body, 0, body.Length);
					ctx.Response.Close();
				}
			});
			return listener;
		}

		[Fact]
		public void ALicenceRefusalStopsTheLogOnBeforeTheBackOfficeHearsOfIt()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var configs = ConfigManager.Instance.Configs;
			string licenceUrl;
			using (var office = new HttpSessionDalTests.LocalBackOffice(doc => "<DCS_MESSAGES/>"))
			using (RefusingLicenceServer(out licenceUrl))
			{
				Environment.SetEnvironmentVariable("WOB_LICENSE_URL", licenceUrl);
				configs.ServerUrl = office.Url;
				configs.SystemId = "SYS-1";
				var app = new App();
				try
				{
					app.Launch();
					app.LicenseSession.ForceCheck();
					for (int i = 0; i < 100 && app.Session.StatusText == null; i++)
						Thread.Sleep(50);

					app.Session.StartLogIn(new DeviceLoginInfo { TruckNo = "T1", DriverId = "42" });
					Thread.Sleep(500);

					Assert.Equal("InvalidDeviceId", app.Session.StatusText);
					Assert.Equal(SessionStatus.Rejected, app.Session.Status);
					Assert.Empty(office.Received);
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
