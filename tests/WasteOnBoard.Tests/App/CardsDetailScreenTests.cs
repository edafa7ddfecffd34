using System.Linq;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using UIKit;
using WasteOnBoard.UIViewControllers;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class CardsDetailScreenTests
	{
		[Fact]
		public void DetailScreenShowsItsDialogCardAndBackPopsIt()
		{
			var root = new UIViewController();
			var nav = new UINavigationController(root);
			var detail = new UICardsDetailViewController(UICardsViewController.DefaultCardSpace, "Test");
			nav.PushViewController(detail, false);

			var cardsView = detail.View.Subviews.OfType<MyCardsView>().Single();
			Assert.Single(cardsView.Items);
			Assert.Equal(UICardsViewController.DefaultCardSpace, cardsView.ItemSpace);

			detail.NavigationItem.LeftBarButtonItem.SendClicked();
			Assert.Same(root, nav.TopViewController);
		}
	}
}
