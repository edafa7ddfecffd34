using CoreLocation;
using WasteOnBoard.Map.Wrappers;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class RoutePolyLineTests
	{
		// Three points: (38.5, -120.2), (40.7, -120.95), (43.252, -126.453).
		const string Encoded = "_p~iF~ps|U_ulLnnqC_mqNvxq`@";

		[Fact]
		public void RouteIsDecodedAndTheDrivenPartEndsAtTheTruck()
		{
			var route = new RoutePolyLineWrapper(Encoded);
			Assert.Equal(3, route.Coordinates.Count);
			Assert.Equal(40.7, route.Coordinates[1].Latitude, 5);

			route.Line = null;
			Assert.True(route.Distance > 500000);
			Assert.True(route.BoundingMapRect.Size.Width > 0);

			var truck = new CLLocationCoordinate2D(41.9, -123.5);
			route.LastCoordinate = truck;
			var driven = route.FinishLine.GetCoordinates(0, route.FinishLine.PointCount);
			Assert.Equal(3, driven.Length);
			Assert.Equal(40.7, driven[1].Latitude, 5);
			Assert.Equal(truck.Longitude, driven[2].Longitude);
		}
	}
}
