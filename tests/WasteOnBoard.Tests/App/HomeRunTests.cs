using System;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.Home;
using WasteOnBoard.Tests.Model;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class HomeRunTests
	{
		[Fact]
		public void TheHomeScreensRunStartsWithItsOdometerAndEndsAtLogOff()
		{
			var session = new Session(FakeSessionDal.Create());
			var start = new DateTime(2024, 3, 4, 6, 30, 0);

			session.StartRun(1234, startTime: start);

			Assert.True(session.IsRunStarted);
			Assert.Equal(1234, session.StartOdometer);
			Assert.Equal(start, session.RunStartTime);

			session.FinishRun(1300);

			Assert.False(session.IsRunStarted);
		}

		[Fact]
		public void AnOdometerReadingOutsideTheRangeIsRefused()
		{
			var confirm = new ConfirmInputViewController();

			Assert.True(confirm.IsOdoInValid(-1));
			Assert.False(confirm.IsOdoInValid(1234));
			Assert.True(confirm.IsOdoInValid(confirm.OdometerMAX + 1));
		}
	}
}
