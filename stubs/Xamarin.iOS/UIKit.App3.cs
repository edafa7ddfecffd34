// Stand-in for Xamarin.iOS: the UIKit members the app's map, GPS track, route, disposal, tip, fuel, bin and other
// screens (002) call. Nothing is drawn; views and controls keep what is set.
using System;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public enum UITableViewCellEditingStyle { None, Delete, Insert }

	public partial class UITableViewSource
	{
		public virtual void CommitEditingStyle(UITableView tableView, UITableViewCellEditingStyle editingStyle, NSIndexPath indexPath) { }
		public virtual void MoveRow(UITableView tableView, NSIndexPath sourceIndexPath, NSIndexPath destinationIndexPath) { }
	}

	/// <summary>A progress bar: keeps its progress (0 to 1).</summary>
	public partial class UIProgressView : UIView
	{
		public virtual float Progress { get; set; }
	}

	public partial class UIDocumentInteractionControllerDelegate : NSObject
	{
	}

	public partial class UIBezierPath
	{
		public nfloat LineWidth { get; set; } = 1f;
	}

	public partial class UITableView
	{
		public bool Editing { get; set; }

		public void SetEditing(bool editing, bool animated) => Editing = editing;
		public void DeleteRows(NSIndexPath[] atIndexPaths, UITableViewRowAnimation withRowAnimation) => ReloadData();
	}
}

namespace Foundation
{
	public partial class NSIndexPath
	{
		public static NSIndexPath FromItemSection(nint item, nint section) => FromRowSection(item, section);
	}
}
