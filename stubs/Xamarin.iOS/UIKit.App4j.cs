// Stand-in for Xamarin.iOS: the UIKit members the map settings and GPS track screens (002 Map/, GpsTrack/) call:
// a table's data source and delegate are the one source it asks for rows and reports taps to; a navigation item
// keeps the bar buttons set on it; a cell keeps the view shown at its right; a popover is dismissed by either name.
namespace UIKit
{
	public partial class UITableView
	{
		public UITableViewSource DataSource { get => Source; set => Source = value; }
		public UITableViewSource Delegate { get => Source; set => Source = value; }
	}

	public partial class UINavigationItem
	{
		public void SetLeftBarButtonItem(UIBarButtonItem item, bool animated) => LeftBarButtonItem = item;
	}

	public partial class UITableViewCell
	{
		public virtual UIView AccessoryView { get; set; }
	}

	public partial class UIPopoverController
	{
		public void DismissPopover(bool animated) => Dismiss(animated);
	}
}
