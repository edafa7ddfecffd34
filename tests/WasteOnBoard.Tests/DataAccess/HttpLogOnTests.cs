using System;
using System.IO;
using DcsBackOffice;
using Dalvaria.WasteOnBoard.Model;
using Xunit;
using HttpSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectHttp.SessionDal;

namespace WasteOnBoard.Tests.DataAccess
{
	public class HttpLogOnTests
	{
		[Fact]
		public void AnOutdatedAppIsRefusedTheOlderFormsLogOnAndToldItsUpgrade()
		{
			using (var office = new BackOffice { Log = new StringWriter() })
			{
				office.Start(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "day.xml"));
				var dal = new HttpSessionDal { ServerUrl = office.Url, RequestTimeout = 5000 };
				var session = new Session(dal, new DeviceLoginInfo { DriverId = "7", PinNumber = "1234", TruckNo = "12" });

				office.LatestVersion = "9.9";
				var outdated = dal.LogIn(session.LoginInfo);
				Assert.False(outdated.Success);
				Assert.True(outdated.UpgradeRequired);
				Assert.Equal("9.9", outdated.Upgrade.Version);
				Assert.Equal("Version 9.9 of the app is required", outdated.Error.Message);
			}
		}
	}
}
