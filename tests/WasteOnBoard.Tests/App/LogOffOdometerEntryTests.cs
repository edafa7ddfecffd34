using UIKit;
using WasteOnBoard.DORBENO;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class LogOffOdometerEntryTests
	{
		[Fact]
		public void DoneClosesTheEntryAndHandsOnTheReading()
		{
			var reading = -1;
			var host = new UIViewController();
			var entry = new MyBaseControllerViewController<int>(1, odo => reading = odo);
			// presented as the log-off and the inspection present it, in a navigation controller (its Done shows)
			host.PresentViewController(new UINavigationController(entry), false, null);
			entry.Value = 123456;

			entry.NavigationItem.RightBarButtonItem.SendClicked();

			Assert.Equal(123456, reading);
			Assert.Null(host.PresentedViewController);
		}
	}
}
