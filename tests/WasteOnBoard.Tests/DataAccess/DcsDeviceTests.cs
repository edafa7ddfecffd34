/*
 * Runs a day against the back office from DcsLogOnTests.StartBackOffice, with the arm-lift sensor
 * configured to connect to a TCP listener on loopback as its WiFi serial adapter. A job is
 * started, two scale weights are added to it, and the listener sends the sensor a few lines. The
 * run is then ended and flushed. The back office's printed log must show both weighings and one
 * lift, each tagged with the job's route, order and order line IDs. The finally block resets the
 * configuration and releases the sensor and the listener, even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Util.ArmLift;
using Dalvaria.WasteOnBoard.Util.SerialPort;
using Xunit;
using DcsSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectSoap.SessionDal;

namespace WasteOnBoard.Tests.DataAccess
{
	/// <summary>
	/// The truck's devices during the run, through the session and the DCS DAL against the back-office
	/// stand-in's sample day: the scale's weights of the job in progress and the arm-lift sensor's lifts.
	/// </summary>
	public class DcsDeviceTests
	{
		[Fact]
		public void TheJobsWeighingsAndTheSensorsLiftsOfTheRunReachTheBackOffice()
		{
			var printed = new StringWriter();
			// Port 0 lets the system pick a free port, and the sensor configuration reads that
			// port back from the listener.
			var sensor = new TcpListener(IPAddress.Loopback, 0);
			sensor.Start();
			ConfigManager.Instance.Configs.ArmLiftSensor = new ArmLiftSensorSetting {
				Enabled = true,
				SensorType = ArmLiftSensorType.GenV,
				SerialConnection = new SerialConnectionSetting {
					ConnectionType = SerialConnectionTypes.USR_WIFI232_6XX,
					WiFiAdapterHostName = "127.0.0.1",
					WiFiAdapterHostPort = ((IPEndPoint)sensor.LocalEndpoint).Port
				}
			};
			try {
				using (var office = DcsLogOnTests.StartBackOffice(printed)) {
					var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
					Assert.True(session.TryStartRoute(session.Routes[0]));
					session.StartRun(12345, DateTime.Now);
					var school = session.Jobs.Single(j => j.CustName == "Southbridge School");
					session.StartJob(school);

					session.Jobs.AddWeight(1250.5f, school);
					session.Jobs.AddWeight(-30f, school);
					// The two weights add up: 1250.5 - 30 = 1220.5 kg.
					Assert.Equal(1220.5f, session.TotalWeightInKg);

					var accept = sensor.AcceptTcpClientAsync();
					// The sensor connects to the listener by itself; five seconds are allowed for
					// it.
					Assert.True(accept.Wait(5000));
					using (var peer = accept.Result) {
						var lines = Encoding.ASCII.GetBytes("0\r\n1\r\n1\r\n");
						peer.GetStream().Write(lines, 0, lines.Length);
						App.MainLoopRun.Until(() => Device.ArmLiftSensor.LiftCount > 0);
					}
					// the lift's registration goes to the main loop after the count
					Thread.Sleep(100);
					// Runs the main loop with a condition that is already met, so the lift's
					// queued registration can be handled before the run ends.
					App.MainLoopRun.Until(() => true);
					session.EndRun();
					Assert.True(((DcsSessionDal)session.SessionDal).Flush());

					var sent = printed.ToString().Split('\n');
					var line = " ROUTE_UNIQUE_ID=5002 ORDER_UNIQUE_ID=7101 ORDER_LINE_UNIQUE_ID=9101";
					// The back office's log shows whole kilograms, so the 1250.5 kg weighing is
					// sent as 1250.
					Assert.Equal(new[] { "WEIGHT=1250", "WEIGHT=-30" }, sent.Where(l => l.Contains("-> 10 WeighDataFromOBSMessage" + line)).Select(l => l.Substring(l.IndexOf("WEIGHT=")).Trim()));
					Assert.Single(sent, l => l.Contains("-> 221 HWSLiftMessage") && l.Contains(line));
				}
			} finally {
				// Clears the configuration and disposes the sensor, so later tests do not start
				// with an arm-lift sensor.
				ConfigManager.Instance.Configs.ArmLiftSensor = null;
				Device.ArmLiftSensor?.Dispose();
				sensor.Stop();
			}
		}
	}
}
