// Stands in for UIKit (Xamarin.iOS): the table view and text field members the gully screens use.
namespace UIKit
{
	public partial class UITableView
	{
		public bool CellLayoutMarginsFollowReadableWidth { get; set; }
	}

	public partial class UITextField
	{
		public UITextFieldCondition ShouldBeginEditing { get; set; }
	}
}
