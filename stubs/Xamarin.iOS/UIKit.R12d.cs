// Stand-in for UIKit (Xamarin.iOS): the members the job detail's time spent section calls.
namespace UIKit
{
	public partial class UIButton
	{
		/// <summary>The font of the title label.</summary>
		public UIFont Font
		{
			get { return TitleLabel.Font; }
			set { TitleLabel.Font = value; }
		}
	}
}

namespace UIKit
{
	using System;
	using System.Linq;
	using Foundation;

	public partial class UITableView
	{
		/// <summary>Asks the source again for the cells at these index paths (rows it does not have are skipped).</summary>
		public void ReloadRows(NSIndexPath[] atIndexPaths, UITableViewRowAnimation withRowAnimation)
		{
			if (Source == null) return;
			foreach (var path in atIndexPaths) {
				if (path.Section >= Source.NumberOfSections(this) || path.Row >= Source.RowsInSection(this, path.Section)) continue;
				if (cells.TryGetValue(path, out var old)) { old.RemoveFromSuperview(); if (old.ReuseIdentifier != null) reusable.Add(old); }
				var cell = Source.GetCell(this, path);
				cells[path] = cell;
				AddSubview(cell);
			}
		}
	}

	public partial class UIView
	{
		/// <summary>Nothing is laid out on this machine.</summary>
		public virtual void UpdateConstraints() { }
	}

	public partial class UINavigationItem
	{
		UIBarButtonItem[] leftBarButtonItems;

		/// <summary>The left buttons; the first one is LeftBarButtonItem.</summary>
		public UIBarButtonItem[] LeftBarButtonItems
		{
			get { return leftBarButtonItems ?? (LeftBarButtonItem == null ? new UIBarButtonItem[0] : new[] { LeftBarButtonItem }); }
			set { leftBarButtonItems = value; LeftBarButtonItem = value?.FirstOrDefault(); }
		}
	}

	public partial class UIPopoverController
	{
		/// <summary>Raised when the user closes the popover by a tap outside it (not by Dismiss).</summary>
		public event EventHandler DidDismiss;
	}
}
