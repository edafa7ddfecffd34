using System.Collections.Concurrent;
using System.Text;
using Beltetec;
using Dalvaria.WasteOnBoard.Util.ArmLift;
using Dalvaria.WasteOnBoard.Util.Periphery;
using Dalvaria.WasteOnBoard.Util.SerialPort;
using Xunit;

namespace WasteOnBoard.Tests.Util
{
	public class ArmLiftTests
	{
		/// <summary>
		/// Both sensors over the one serial cable: the cable's manager calls back to the first port
		/// that opened it, so the process has one cable.
		/// </summary>
		[Fact]
		public void SensorsOverTheSerialCableRaiseALiftForTheirSignal()
		{
			var provider = new SerialPortDataProvider("cable", 9600);
			var genv = new ArmLiftSensorGenv(provider, isDeviceOwner: true);
			var lineSwitch = new ArmLiftSensorSwitch(provider, isDeviceOwner: false) { Pin = ArmLiftSensorSetting.PinsFlag.Pin8Cts, MaxFaultySignalCount = 5 };
			var lifts = new BlockingCollection<string>();
			genv.Lift += (sender, args) => lifts.Add("GenV");
			lineSwitch.Lift += (sender, args) => lifts.Add("Switch");
			var states = new BlockingCollection<PeripheryDeviceStatus>();
			provider.StatusChanged += (sender, args) => states.Add(((StatusChangedEventArgs)args).To);
			try {
				provider.Connect();
				PeripheryDeviceStatus state;
				do
					Assert.True(states.TryTake(out state, 5000));
				while (state != PeripheryDeviceStatus.Connected);

				RscMgr.Current.Receive(Encoding.ASCII.GetBytes("0\r\n1\r\n1\r\nx\r\n0\r\n2\r"));
				RscMgr.Current.ModemStatus = 0x04; // DSR: not the switch's line
				RscMgr.Current.ModemStatus = 0x01; // CTS
				RscMgr.Current.ModemStatus = 0x00;

				Assert.Equal(new[] { "GenV", "GenV", "Switch" }, lifts.ToArray());
				Assert.Equal(2, genv.LiftCount);
				Assert.Equal(1, lineSwitch.FaultySignalCount);
				genv.ResetLiftCount();
				Assert.Equal(0, genv.LiftCount);

				// a port of seven data bits on the same cable reports that as its error status
				var sevenBits = new BeltetecSerialPort { DataBits = 7 };
				sevenBits.Open();
				Assert.Equal(SerialPortStatus.ErrorOccured, sevenBits.Status);
			} finally {
				genv.Dispose();
			}
			Assert.Equal(PeripheryDeviceStatus.Disconnected, provider.Status);
			Assert.False(provider.IsStillConnected());
		}
	}
}
