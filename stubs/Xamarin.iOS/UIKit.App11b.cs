// Stands in for UIKit (Xamarin.iOS): the table view members the gully history screen uses.
namespace UIKit
{
	public partial class UITableView
	{
		public bool CellLayoutMarginsFollowReadableWidth { get; set; }
	}
}
