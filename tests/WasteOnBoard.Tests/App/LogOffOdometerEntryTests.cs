using System.IO;
using Dalvaria.WasteOnBoard.Util;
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

			Assert.NotNull(entry.View);
			entry.NavigationItem.RightBarButtonItem.SendClicked();

			Assert.Equal(123456, reading);
			Assert.Null(host.PresentedViewController);
		}

		[Fact]
		public void SessionFolderCleanupCountsWhatItDeletes()
		{
			var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
			File.WriteAllText(Path.Combine(dir, "b.txt"), "b");
			Directory.CreateDirectory(Path.Combine(dir, "Attachment"));

			var files = FileHelper.DeleteFilesInFolder(dir);
			var folders = FileHelper.DeleteSubFolders(dir);

			Assert.Equal(2, files.FoundFile);
			Assert.Equal(2, files.DeletedFile);
			Assert.Equal(1, folders.DeletedFolder);
			Assert.Empty(Directory.GetFileSystemEntries(dir));
			Directory.Delete(dir);
		}
	}
}
