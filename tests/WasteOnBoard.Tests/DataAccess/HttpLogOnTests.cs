using System;
using System.IO;
using System.Linq;
using DcsBackOffice;
using Dalvaria.WasteOnBoard.Model;
using Xunit;
using HttpSessionDal = Dalvaria.WasteOnBoard.DataAccess.DirectHttp.SessionDal;

namespace WasteOnBoard.Tests.DataAccess
{
	public class HttpLogOnTests
	{
		[Fact]
		public void TheOlderFormsLogOnReadsTheDaysRoutesJobsAndListsAndAnOutdatedAppIsToldItsUpgrade()
		{
			var printed = new StringWriter();
			using (var office = new BackOffice { Log = printed })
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

				office.LatestVersion = null;
				var result = dal.LogIn(session.LoginInfo);
				Assert.True(result.Success);
				Assert.Equal(session.Key, result.SessionKey);
				Assert.Equal("BX-104-K", result.PlateNum);
				Assert.Equal(new[] { "REST-N - Residual waste, north", "PAPER-S - Paper, south" }, result.Routes.Select(r => r.DisplayName));
				Assert.Equal(2, result.Routes.Select(r => r.ShiftNumber).Distinct().Count());
				var paper = result.Routes[1];
				Assert.Equal(new[] { "9101", "9102", "9103" }, paper.Jobs.Select(j => j.JobNumber));
				Assert.Equal(new[] { "Southbridge School", "Print Shop Ink", "Town Hall Southbridge" }, paper.Jobs.Select(j => j.CustName));
				Assert.All(paper.Jobs, j => Assert.Equal(5002, j.RouteId));
				Assert.Equal(5, result.Routes[0].Jobs.Count);

				Assert.Equal("Peter Jansen", session.DriverName);
				Assert.Equal("Northfield depot", Assert.Single(session.Depots).Name);
				Assert.Equal("Harbour fuel", Assert.Single(session.FuelStations).Name);
				Assert.Equal(new[] { "Lights and indicators work", "Lift and bin clamps work" }, Assert.Single(session.StartRunChecklist).Items.Select(i => i.Label));
				Assert.Equal(new[] { "F01", "F02" }, session.FailureCodes.Select(c => c.Id));
				Assert.Equal(2, session.WasteTypes.Count);

				dal.StartRun(1200);
				Assert.True(dal.FlushAndWait());
				Assert.Contains("http truck 12 -> STARTRUN", printed.ToString());
			}
		}
	}
}
