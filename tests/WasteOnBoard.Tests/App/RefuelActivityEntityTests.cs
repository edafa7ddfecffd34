using Dalvaria.WasteOnBoard.Model.Activity;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class RefuelActivityEntityTests
	{
		[Fact]
		public void RefuelCardFieldsFollowTheActivityAndLockWhenEnded()
		{
			var a = new RefuellingActivity { Vendor = "Shell", FuelType = "Diesel", FilledComplete = true, CurrentState = ActivityState.Started };
			var e = a.ActivityEntity;
			Assert.Equal("Shell", e[4].Value);
			Assert.Equal("Diesel", e[6].Value);
			Assert.Equal(1, e[7].ChoosenEnityEnum);
			Assert.False(e[4].IsLocked);
			a.CurrentState = ActivityState.Ended;
			Assert.True(a.ActivityEntity[1].IsLocked);
		}
	}
}
