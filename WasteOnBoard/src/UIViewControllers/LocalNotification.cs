using UIKit;

namespace WasteOnBoard.UIViewControllers
{
	/// <summary>
	/// The bar over the card screens that shows what the driver is looking at.
	/// </summary>
	public class TopBar : UIView
	{
		public string Title { get; set; }
	}

	/// <summary>
	/// What the app shows the driver outside a screen's own cards.
	/// </summary>
	public static class LocalNotification
	{
		public static TopBar CurrentTopBar { get; set; } = new TopBar();
	}
}
