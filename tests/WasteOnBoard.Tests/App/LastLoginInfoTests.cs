/*
 * Writes a login-info XML file holding two device entries and a current DeviceId. It saves that
 * file again through LoginInfo, reads the copy back, and checks that ApplyTo fills the session's
 * truck and driver from the entry whose id matches DeviceId.
 */
using System.IO;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class LastLoginInfoTests
	{
		[Fact]
		public void TheLastLoginOfTheDeviceFillsTheSessionsTruckAndDriver()
		{
			var file = Path.GetTempFileName();
			File.WriteAllText(file,
				"<LoginInfo><DeviceId>dev-2</DeviceId><DeviceInfo>" +
				"<DeviceLoginInfo id=\"dev-1\"><DriverId>D1</DriverId><TruckNo>T1</TruckNo></DeviceLoginInfo>" +
				"<DeviceLoginInfo id=\"dev-2\"><DriverId>D2</DriverId><TruckNo>T2</TruckNo></DeviceLoginInfo>" +
				"</DeviceInfo></LoginInfo>");
			var session = new Session(FakeSessionDal.Create());

			// Kept again (as the older login form does when the app ends) and read back.
			var copy = Path.GetTempFileName();
			LoginInfo.LoadFromFile(file).SaveToFile(copy, false);
			LoginInfo.LoadFromFile(copy).ApplyTo(session);
			File.Delete(file);
			File.Delete(copy);

			// T2 and D2 come from dev-2, the entry named by DeviceId, not from the first entry. So
			// SaveToFile kept both the id and the entries.
			Assert.Equal("T2", session.TruckNr);
			Assert.Equal("D2", session.DriverId);
		}
	}
}
