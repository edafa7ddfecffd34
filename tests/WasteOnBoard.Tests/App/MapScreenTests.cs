using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using MapKit;
using UIKit;
using WasteOnBoard.Map;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class MapScreenTests
	{
		[Fact]
		public void TheMapShowsAPinPerOpenJobAndHighlightsTheSelectedOne()
		{
			// The screen updates the map through InvokeOnMainThread: run it on a thread that runs the main loop.
			MainLoopRun.Run("map screen", () => {
				var session = new Session(FakeSessionDal.Create());
				var first = new Job { JobNumber = "J1", GeoLatitude = 51.5, GeoLongitude = -0.1 };
				var second = new Job { JobNumber = "J2", GeoLatitude = 51.6, GeoLongitude = -0.2 };
				session.Jobs.Add(first);
				session.Jobs.Add(second);

				var controller = new MapViewController { Session = session };
				var map = controller.View.Subviews.OfType<MKMapView>().Single();
				controller.ViewDidAppear(false);

				var pins = map.Annotations.OfType<JobAnnotation>().ToList();
				Assert.Equal(new[] { "J1", "J2" }, pins.Select(p => p.Job.JobNumber).OrderBy(n => n));
				Assert.Empty(map.SelectedAnnotations);
				Assert.Equal(4, controller.NavigationItem.RightBarButtonItems.Length);
				Assert.Contains(controller.NavigationItem.RightBarButtonItems, b => b.Title == "Total 0kg");

				session.SelectedJob = second;
				Assert.Equal("J2", ((JobAnnotation)map.SelectedAnnotations.Single()).Job.JobNumber);
			});
		}
	}
}
