using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Dalvaria.WasteOnBoard.Model;
using Foundation;
using UIKit;
using WasteOnBoard.JobDetail;
using WasteOnBoard.Tests.DataAccess;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	/// <summary>
	/// Adding a job through the add forms, its address looked up by the geocoding stand-in (its sample table), and
	/// navigating to a job.
	/// </summary>
	public class AddJobGeocodingTests
	{
		/// <summary>
		/// Runs the body with the geocoding stand-in on a free port as the app's geocoding service (WOB_GEOCODER_URL,
		/// which the device's reverse geocoder reads too).
		/// </summary>
		internal static void WithGeocoder(Action body)
		{
			var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			port.Start();
			var prefix = "http://127.0.0.1:" + ((System.Net.IPEndPoint)port.LocalEndpoint).Port + "/";
			port.Stop();
			var google = GoogleMaps.Program.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "addresses.txt"), prefix);
			var service = Artem.Google.Net.GeoClient.ServiceUrl;
			Artem.Google.Net.GeoClient.ServiceUrl = prefix + "maps/api/geocode/xml";
			Environment.SetEnvironmentVariable("WOB_GEOCODER_URL", Artem.Google.Net.GeoClient.ServiceUrl);
			try {
				body();
			} finally {
				Environment.SetEnvironmentVariable("WOB_GEOCODER_URL", null);
				Artem.Google.Net.GeoClient.ServiceUrl = service;
				google.Close();
			}
		}

		[Fact]
		public void AJobAddedOnTheFormWithAnAddressFoundIsListedAtItsPlaceAndAskedOfTheBackOffice()
		{
			WithGeocoder(() => {
				var printed = new StringWriter();
				using (var office = DcsLogOnTests.StartBackOffice(printed)) {
					var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
					// The route must be started first, because the saved job is expected on the
					// first route and to carry its id.
					Assert.True(session.TryStartRoute(session.Routes[0]));

					// the form as the job list opens it
					new AppDelegateCommon { Session = session };
					var list = new UIViewController();
					list.PresentViewController(new AddJobView(session, false, null, null), false, null);
					// Fills in the name and address, taps Find, takes the first result row (0.0),
					// sets the three pickers and saves; each wait gives the lookup or the save
					// time to finish.
					TeamScreenTests.Drive(list, session,
						"wait 1\ntype \"Customer Name\" Harbour Cafe\ntype Address Harbour Road 2\ntap Find\nwait 1\nrow 0.0\n"
						+ "pick picker 2 0\npick picker 3 1\npick picker 1 2\ntap Save\nwait 1\n");

					var job = session.Jobs.Single(j => j.CustName == "Harbour Cafe");
					Assert.Equal("2 Harbour Road", job.CustAddress1);
					Assert.Equal("Northfield", job.CustCity);
					// Compared to 4 decimal places.
					Assert.Equal(52.3915, job.GeoLatitude, 4);
					Assert.Equal(4.9088, job.GeoLongitude, 4);
					Assert.Equal("Empty container", job.ServiceDescription);
					Assert.Contains(job, session.Routes[0].Jobs);
					Assert.Equal(session.Routes[0].RouteUniqueId, job.RouteId);
					Assert.Equal("Residual waste", job.WasteType);
					Assert.Equal("Container 1100 l", job.ContainerType);
					// Coordinates are sent as millionths of a degree: longitude 4.9088 gives
					// XCOORD=4908800 and latitude 52.3915 gives YCOORD=52391500.
					Assert.Contains("-> 106 RequestNewOrderMessage XCOORD=4908800 YCOORD=52391500 ROUTE_CODE=PAPER-S", printed.ToString());
					Assert.Contains("REMARK_TYPE=NEW_ORDER REMARK=Harbour Cafe, 2 Harbour Road, Northfield, Empty container", printed.ToString());
					// it is worked as the day's jobs are (it has no job number yet)
					session.StartJob(job);
				}
			});
		}

		[Fact]
		public void AnAddressTheGeocoderLacksIsSaidNotFoundAndTheFormKeepsItsFields()
		{
			WithGeocoder(() => {
				// A session on the fake data access, with no back office, because only the form's
				// own answer is checked here.
				var session = new Session(FakeSessionDal.Create());
				var output = TeamScreenTests.Drive(new AddJobView(session, false, null, null), session,
					"type Address Nowhere Lane 5\ntap Find\nwait 1\nscreen\ntap Cancel\n");

				Assert.Contains("statusMessage: label \"Address not found.\"", output);
				Assert.Contains("text field \"Nowhere Lane 5\" (Address)", output);
			});
		}

		[Fact]
		public void ThePhoneFormBuildsTheJobFromItsFieldsAtThePlaceItsAddressIsFound()
		{
			WithGeocoder(() => {
				var printed = new StringWriter();
				using (var office = DcsLogOnTests.StartBackOffice(printed)) {
					var session = DcsLogOnTests.LogOn(office.Url, "12", s => s.Status == SessionStatus.NotYetKnown);
					new AppDelegateCommon { Session = session };
					// saved with no waste or bin type chosen, the job has none
					TeamScreenTests.Drive(new AddJobIPhoneViewController { Session = session }, session,
						"wait 1\ntype \"Customer Name\" Harbour Cafe\ntype Address Harbour Road 2\ntype Suburb Northfield\ntap Save\nwait 1\n");
					// The first job is saved with no waste or bin type row chosen, so its
					// WasteType stays null.
					Assert.Null(session.Jobs.Single(j => j.CustName == "Harbour Cafe").WasteType);
					var form = new AddJobIPhoneViewController { Session = session };

					TeamScreenTests.Drive(form, session, "wait 1\ntype \"Customer Name\" Bakery Miller\ntype Address Mill Street 6\ntype Suburb Northfield\n"
						+ "type \"Contact Name\" Ann\nrow \"Service Type\"\nrow \"Empty container\"\nrow \"Waste Type\"\nrow Paper\nrow \"Bin Type\"\nrow \"Container 240 l\"\ntap Save\nwait 1\n");

					var job = session.Jobs.Single(j => j.CustName == "Bakery Miller");
					Assert.Equal("Mill Street 6", job.CustAddress1);
					Assert.Equal("Ann", job.CallInContact);
					Assert.Equal("Empty container", job.ServiceType.Description);
					Assert.Equal("Paper and cardboard", job.WasteType);
					Assert.Equal("Container 240 l", job.ContainerType);
					Assert.Equal(52.3808, job.GeoLatitude, 4);
					Assert.Contains("-> 106 RequestNewOrderMessage XCOORD=4891600 YCOORD=52380800", printed.ToString());
				}
			});
		}

		[Fact]
		public void NavigateOpensTheChosenNavigationAppAtTheJob()
		{
			var session = new Session(FakeSessionDal.Create());
			var job = new Job { JobNumber = "J1", CustAddress1 = "School Lane 1", GeoLatitude = 52.3412, GeoLongitude = 4.9185 };
			session.Jobs.AddRange(new[] { job });
			new AppDelegateCommon().Session = session;
			// The cell is not loaded from a nib, so each non-public property marked as an outlet
			// gets a fresh instance of its type before AwakeFromNib reads them.
			var cell = new GeneralInfoCell(IntPtr.Zero);
			foreach (var outlet in typeof(GeneralInfoCell).GetProperties(BindingFlags.Instance | BindingFlags.NonPublic).Where(p => p.GetCustomAttribute<OutletAttribute>() != null))
				outlet.SetValue(cell, Activator.CreateInstance(outlet.PropertyType));
			cell.AwakeFromNib();
			cell.Job = job;
			cell.Job = job;
			var console = Console.Out;
			var opened = new StringWriter();
			// This user default selects Google Maps as the navigation app; it is removed in the
			// finally block so that other tests do not see it.
			NSUserDefaults.StandardUserDefaults.SetString("GoogleMaps", "navigation_app");
			try {
				// Opening a URL prints an "Open URL:" line to the console, so the console is
				// captured around the tap.
				Console.SetOut(opened);
				((UIButton)typeof(GeneralInfoCell).GetProperty("btnStartNavigation", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(cell))
					.SendActionForControlEvents(UIControlEvent.TouchUpInside);
			} finally {
				Console.SetOut(console);
				NSUserDefaults.StandardUserDefaults.RemoveObject("navigation_app");
			}

			// The daddr parameter holds the job's latitude and then its longitude.
			Assert.Equal("Open URL: https://maps.google.com/maps?daddr=52.3412,4.9185" + Environment.NewLine, opened.ToString());
		}
	}
}
