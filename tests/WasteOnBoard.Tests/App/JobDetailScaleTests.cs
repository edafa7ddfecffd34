/*
 * Feeds scale readings over TCP into the job being worked while the job detail screen shows. A
 * loopback listener on a free port acts as the WiFi serial adapter in the scale configuration.
 * Pushing the detail screen creates the configured LoadRite scale device, which connects to that
 * listener. Weight lines written to the connection then change the job's weight. The finally block
 * clears the configuration and resets the device so later tests start without a scale.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Util.SerialPort;
using Dalvaria.WasteOnBoard.Util.WeighingDevice;
using UIKit;
using WasteOnBoard.JobDetail;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class JobDetailScaleTests
	{
		[Fact]
		public void TheConfiguredScalesWeightsGoToTheJobInProgressWhileTheDetailShows()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			ConfigManager.Instance.Configs.Scale = new ScaleSetting {
				Enabled = true,
				ScaleType = ScaleType.LoadRite920,
				SerialConnection = new SerialConnectionSetting {
					ConnectionType = SerialConnectionTypes.USR_WIFI232_6XX,
					WiFiAdapterHostName = "127.0.0.1",
					WiFiAdapterHostPort = ((IPEndPoint)listener.LocalEndpoint).Port
				}
			};
			// Reset so the scale device is built anew from the configuration just set.
			Device.ResetScaleDevice();
			var session = new Session(FakeSessionDal.Create());
			var job = new Job { RouteId = 1, CustName = "Smith" };
			session.Jobs.Add(job);
			session.StartJob(job);
			var detail = new JobDetailController { Session = session };
			try {
				var navigation = Shown.Navigation();
				navigation.PushViewController(detail, false);
				Assert.IsType<LoadRiteLR920Scale>(Device.ScaleDevice);
				// The scale device connects only after the detail screen is pushed; the test fails
				// if no connection arrives within five seconds.
				var accept = listener.AcceptTcpClientAsync();
				Assert.True(accept.Wait(5000));
				using (var peer = accept.Result) {
					// ADD 100 then SUB 30.5 gives 69.5 kg. The line with a non-numeric weight is
					// expected to leave the total at 69.5.
					byte[] lines = Encoding.ASCII.GetBytes("ADD 1 100\nSUB 2 30.5\nADD 3 x\n");
					peer.GetStream().Write(lines, 0, lines.Length);
					// Runs the main loop until the reading has reached the job, since it arrives
					// asynchronously.
					MainLoopRun.Until(() => job.WeightInKg == 69.5f);
				}
				Assert.Equal(69.5f, job.WeightInKg);
				navigation.PopViewController(false);
			} finally {
				ConfigManager.Instance.Configs.Scale = null;
				Device.ResetScaleDevice();
				listener.Stop();
			}
		}
	}
}
