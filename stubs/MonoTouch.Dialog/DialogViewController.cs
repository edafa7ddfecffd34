// Stand-in for MonoTouch.Dialog: the table controller that shows a root element. Nothing is drawn.
using UIKit;

namespace MonoTouch.Dialog
{
	public partial class DialogViewController : UITableViewController
	{
		public DialogViewController(RootElement root) { Root = root; }
		public RootElement Root { get; set; }
	}

	public partial class DialogViewController
	{
		public bool Autoresize { get; set; }

		public void ReloadData() => TableView.ReloadData();
	}
}
