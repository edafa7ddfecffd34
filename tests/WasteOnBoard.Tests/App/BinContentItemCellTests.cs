using System.Linq;
using Dalvaria.WasteOnBoard.Model.BinContent;
using UIKit;
using WasteOnBoard.JobDetail.BinContent;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class BinContentItemCellTests
	{
		[Fact]
		public void ARowShowsTheMaterialTheTypedAmountWithItsUnitAndADashForNoNote()
		{
			var cell = new ContentItemTableViewCell();
			cell.UpdateCell(new ContentItem { MaterialId = "Wood", Quantity = "", QuantityText = "half", QuantityUnit = "bin", Description = "" });

			var labels = cell.ContentView.Subviews[0].Subviews.OfType<UILabel>().Select(l => l.Text).ToList();
			Assert.Equal(new[] { "Wood", "half bin", "-" }, labels);
			Assert.Equal(44, (double)cell.CellHeight);

			cell.UpdateCell(new ContentItem { MaterialId = "Metal", Quantity = "50", Description = "rusty" });
			Assert.Equal(new[] { "Metal", "50", "rusty" }, cell.ContentView.Subviews[0].Subviews.OfType<UILabel>().Select(l => l.Text));
		}
	}
}
