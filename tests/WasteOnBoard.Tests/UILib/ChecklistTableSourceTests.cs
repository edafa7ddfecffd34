/*
 * Checks that ticking an item in a group handed to CustomerTableViewSource reaches the source's
 * CheckStatusChanged callback with that same item.
 */
using Dalvaria.WasteOnBoard.Model.Checklist;
using Dalvaria.WasteOnBoard.UILib.CustomChecklist;
using System.Collections.Generic;
using UIKit;
using Xunit;

namespace WasteOnBoard.Tests.UILib
{
	public class ChecklistTableSourceTests
	{
		[Fact]
		public void CheckingAnItemReportsItThroughTheControllerCallback()
		{
			CheckItem changed = null;
			var source = new CustomerTableViewSource(new UIViewController(), false) { CheckStatusChanged = item => changed = item };
			var group = new CheckItemGroup();
			var brakes = new CheckItem("1", "Brakes");
			group.Items.Add(brakes);
			// The groups are assigned before the item changes, so the source is already watching
			// the item when it is ticked.
			source.CheckItemGroups = new List<CheckItemGroup> { group };

			// Ticking the item directly, without going through the table, is enough to reach the
			// callback.
			brakes.IsChecked = true;

			Assert.Same(brakes, changed);
		}
	}
}
