// Stands in for UIKit (iOS SDK): UITableView's weak data source, the same object as its DataSource.
using Foundation;

namespace UIKit
{
	public partial class UITableView
	{
		public NSObject WeakDataSource { get => Source; set => Source = value as UITableViewSource; }
	}
}
