using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model.Location;
using Xunit;

namespace WasteOnBoard.Tests.Model
{
	public class GpsAndBinTests
	{
		[Fact]
		public void TrackEncoderDecodesAnEncodedPolyline()
		{
			var points = new TrackEncoder().DecodePoints("_p~iF~ps|U_ulLnnqC_mqNvxq`@");

			Assert.Equal(3, points.Count);
			Assert.Equal(38.5, points[0].Location.Latitude, 5);
			Assert.Equal(-120.2, points[0].Location.Longitude, 5);
			Assert.Equal(43.252, points[2].Location.Latitude, 5);
			Assert.Equal(-126.453, points[2].Location.Longitude, 5);
		}

		[Fact]
		public void GpsUtilMeasuresDistanceAndHeading()
		{
			var origin = new LocationData(52, 5);

			Assert.InRange(GpsUtil.DistanceBetweenPoints(origin, new LocationData(53, 5)), 111000, 111400);
			Assert.Equal(0, origin.DirectionTo(new LocationData(53, 5)), 3);
			Assert.Equal(TurnDirection.Right, new LocationData(53, 5).InferTurnDirection(origin, 90, out _, out var turn, out _, out _));
			Assert.Equal(90, turn, 3);
		}

		[Fact]
		public void MovingABinIsRecordedAndCanBeUndone()
		{
			var manager = new BinManager(null);
			var bin = new BinItem(new BinMovement(BinMovementAction.PutOnTheTruck)) { SerialNum = "B1" };
			var added = new List<BinMovementEventArgs>();
			manager.BinMovementRecordAdded += (sender, e) => added.Add(e);

			manager.MoveBin(bin, BinMovement.LeaveBin(BinMovementLocation.CustomerSite, "C7", "J1", System.DateTime.Now));

			Assert.False(bin.IsOnBoard);
			Assert.Equal("C7", bin.LastMovement.LocationId);
			Assert.Same(bin.LastMovement, Assert.Single(added).Movement);

			manager.UndoLastMove(bin);

			Assert.True(bin.IsOnBoard);
			Assert.Equal(1, bin.Movements.Count);
		}
	}
}
