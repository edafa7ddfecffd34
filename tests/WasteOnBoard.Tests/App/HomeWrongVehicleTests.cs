/*
 * Checks two home-screen behaviours on the main loop: the wrong-vehicle alert and the operations
 * panel shown once a session arrives. ShownAlertTitle builds a fake-backed session, puts a
 * HomeViewController under a new window, forces its first layout and reads the title of whatever
 * alert it presented. The wrong-vehicle test changes the shared ConfigManager settings and
 * restores them afterwards.
 */
using System.Linq;
using System.Reflection;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using Dalvaria.WasteOnBoard.Model.Fleet;
using UIKit;
using WasteOnBoard.Home;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class HomeWrongVehicleTests
	{
		/// <summary>
		/// With AlertVehicle on, the home screen's first layout compares this device's id with
		/// the number of the device the logged-in vehicle has, without regard to case.
		/// </summary>
		[Fact]
		public void TheHomeScreenWarnsWhenTheVehiclesDeviceIsNotThisOne()
		{
			MainLoopRun.Run("wrong vehicle check", () => {
				var configs = ConfigManager.Instance.Configs;
				var deviceId = configs.DeviceId;
				configs.AlertVehicle = true;
				// Lower case on purpose: against "MDT-0042" no alert should appear, which shows
				// the case is ignored, while "MDT-0099" differs and gives "Wrong Vehicle".
				configs.DeviceId = "mdt-0042";
				try {
					Assert.Equal("Wrong Vehicle", ShownAlertTitle("MDT-0099"));
					Assert.Null(ShownAlertTitle("MDT-0042"));
					// With no session on the app delegate there is no vehicle to compare, and the
					// home asks for the IMEI check instead.
					Assert.Equal("Check IMEI Number", ShownAlertTitle(null, loggedOn: false));
				} finally {
					// Configs is the shared ConfigManager instance, so leaving AlertVehicle on
					// would alert in later tests' home screens.
					configs.AlertVehicle = false;
					configs.DeviceId = deviceId;
				}
			});
		}

		/// <summary>
		/// The home first shown without a session, then given one whose vehicle defects panel shows, shows its
		/// operations panel too.
		/// </summary>
		[Fact]
		public void TheOperationsPanelShowsWithTheDefectsPanelOnceASessionComes()
		{
			MainLoopRun.Run("home operations panel", () => {
				var session = new Session(FakeSessionDal.Create(), new DeviceLoginInfo { TruckNo = "12", DriverId = "7" });
				session.DriversTeam = new DriversTeamModel("T1", 7, "Ann");
				session.VehicleDefectsFrom = System.DateTime.Now.Date;
				var app = new AppDelegateCommon();
				var home = new HomeViewController();
				app.Window = new UIWindow(UIScreen.MainScreen.Bounds) { RootViewController = new UINavigationController(home) };
				home.LoadViewIfNeeded();
				// Clearing and then setting the session covers a home first shown without one and
				// given one later.
				home.Session = null;
				home.Session = session;
				// viewOperations is not public, so it is read by reflection.
				var operations = (UIView)typeof(HomeViewController).GetProperty("viewOperations", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(home);
				Assert.False(operations.Hidden);
			});
		}

		static string ShownAlertTitle(string vehicleDevice, bool loggedOn = true)
		{
			var session = new Session(FakeSessionDal.Create(), new DeviceLoginInfo { TruckNo = "12", DriverId = "7" });
			session.DriversTeam = new DriversTeamModel("T1", 7, "Ann");
			session.LoginVehicle.MDTNo = vehicleDevice;
			var app = new AppDelegateCommon { Session = loggedOn ? session : null };
			var home = new HomeViewController();
			app.Window = new UIWindow(UIScreen.MainScreen.Bounds) { RootViewController = new UINavigationController(home) };
			home.LoadViewIfNeeded();
			// The layout is called directly, so the alert check runs without waiting for a real
			// layout pass.
			home.ViewDidLayoutSubviews();
			// Null when nothing is presented or the presented controller is not an alert.
			return (app.Window.RootViewController.PresentedViewController as UIAlertController)?.Title;
		}
	}
}
