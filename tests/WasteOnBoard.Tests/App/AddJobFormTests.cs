/*
 * Drives the add-job form, AddJobView, built from a copied job, and checks what it takes from the
 * copy and from its own fields. Each test installs a plain SynchronizationContext, builds a
 * Session over FakeSessionDal, and constructs the form with the copy flag on and a source job. The
 * first test checks the map pin and centring, then the Save button. The second test fills tagged
 * fields and reads the result back through GetJobFromUserInputData.
 */
using System.Linq;
using System.Threading;
using Dalvaria.WasteOnBoard.Model;
using MapKit;
using UIKit;
using WasteOnBoard.Map;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class AddJobFormTests
	{
		[Fact]
		public void ACopiedJobIsPinnedAndCentredOnTheMapAndSaveWithoutAServiceAddsNothing()
		{
			// Sets a plain context on the test thread so form code that captures the current
			// context has one to post to.
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(FakeSessionDal.Create());
			var source = new Job("J1", "Smith") { GeoLatitude = -33.5, GeoLongitude = 151.25, CallInContact = "Ann" };
			var map = new MKMapView();

			// Building the form is enough to centre the map and add the pin; no view lifecycle
			// call is made first.
			var form = new AddJobView(session, true, source, map);

			Assert.Equal(-33.5, map.CenterCoordinate.Latitude, 6);
			Assert.Equal(151.25, map.CenterCoordinate.Longitude, 6);
			var pin = Assert.IsType<JobAnnotation>(map.Annotations.Single());
			// The pin holds a copy of the source job. The job number and the call-in contact carry
			// over, but the customer name comes back empty rather than the source's.
			Assert.NotSame(source, pin.Job);
			Assert.Equal("J1", pin.Job.JobNumber);
			Assert.Equal("Ann", pin.Job.CallInContact);
			Assert.Equal("", pin.Job.CustName);

			var toolbar = form.View.Subviews.OfType<UIToolbar>().Single();
			Assert.StartsWith("Today ", ((UIButton)form.View.ViewWithTag(150)).Title(UIControlState.Normal));
			// No service was chosen, so Save leaves the session's job list empty.
			toolbar.Items.Single(i => i.Title == "Save").SendClicked();
			Assert.Equal(0, session.Jobs.Count);
		}

		[Fact]
		public void TheFormsTypedFieldsGoIntoTheJobAndEmptyOnesKeepTheCopiedValues()
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			var session = new Session(FakeSessionDal.Create());
			var source = new Job("J1", "Smith") { CallInContact = "Ann", CallInPhone = "0400 111 222" };
			// A null map is accepted when the test only reads the entered data.
			var form = new AddJobView(session, true, source, null);

			((UITextField)form.View.ViewWithTag(1)).Text = "Jones";
			((UITextField)form.View.ViewWithTag(2)).Text = "5 High St";
			((UITextField)form.View.ViewWithTag(6)).Text = "Bob";
			((UIButton)form.View.ViewWithTag(103)).SetTitle("3", UIControlState.Normal);

			// Typed fields replace the copied values, while the untouched phone field keeps the
			// copy's value. The button tagged 103 titled "3" becomes BulkBinCount "3", and
			// CustState comes back as "AU" without being entered.
			var job = form.GetJobFromUserInputData();

			Assert.Equal("J1", job.JobNumber);
			Assert.Equal("Jones", job.CustName);
			Assert.Equal("5 High St", job.CustAddress1);
			Assert.Equal("Bob", job.CallInContact);
			Assert.Equal("0400 111 222", job.CallInPhone);
			Assert.Equal("3", job.BulkBinCount);
			Assert.Equal("AU", job.CustState);
			Assert.NotNull(job.ScheduledStartTime);
		}
	}
}
