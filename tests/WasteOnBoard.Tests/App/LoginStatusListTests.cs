using Dalvaria.WasteOnBoard.Model.Login;
using Foundation;
using UIKit;
using WasteOnBoard.DORBENO.TableSource;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class LoginStatusListTests
	{
		[Fact]
		public void StatusMessagesAreListedAndTheLastCopyIsRemoved()
		{
			var table = new UITableView();
			var source = new TableStatusSource();
			source.AddMessage("Checking version", StatusType.Information);
			source.AddMessage("Logging in", StatusType.Information);
			source.AddMessage("Checking version", StatusType.Information);

			source.RemoveLastStatus("Checking version");

			Assert.Equal(2, (int)source.RowsInSection(table, 0));
			Assert.Equal("Checking version", source.GetCell(table, NSIndexPath.FromRowSection(0, 0)).TextLabel.Text);
			Assert.Equal("Logging in", source.GetCell(table, NSIndexPath.FromRowSection(1, 0)).TextLabel.Text);

			source.ClearMessages();
			Assert.Equal(0, (int)source.RowsInSection(table, 0));
		}
	}
}
