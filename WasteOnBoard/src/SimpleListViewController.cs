using System;
using System.Collections.Generic;
using System.Linq;

using MonoTouch.Dialog;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.BinContent;

namespace WasteOnBoard
{
	[Preserve]
	[Foundation.Register ("SimpleListViewController")]
	public partial class SimpleListViewController : UIViewController
	{
		private const string ViewName = "SimpleViewController";

		public class Item {
			public string Title;
			public string Detail;
			public bool IsWarning;
			public bool IsSelectable;

			public Item(string title, string detail) {
				Title = title;
				Detail = detail;
			}

			public Item(string title, string detail, bool isWarning) : this(title, detail) {
				IsWarning = isWarning;
			}
		}

			
		UIBarButtonItem m_btnCancel;
		UIBarButtonItem m_btnDone;


		public bool ShowCancelButton = false; //Default make it hidden
		public bool ShowDoneButton = true; //Default make it shown
		int m_selectedIndex = 0;


		bool m_cancelled = false;

		TableViewDataSource m_dataSource;
		List<Item> m_items;


		public SimpleListViewController() : base("Dalvaria.WasteOnBoard.sellaLin.SimpleListViewController", null)
		{
			// Setting View here forces the view to load inside the constructor, so the outlets
			// exist before ViewDidLoad code or callers touch tableView.
			this.View.BackgroundColor = UIColor.White;
			this.ResumeUpdate();
		}

		/// <summary>
		/// A list of the items with the row at <paramref name="selectedIndex"/> selected (none when null).
		/// </summary>
		public SimpleListViewController(IEnumerable<Item> items, int? selectedIndex) : this()
		{
			m_items = items.ToList();
			ResumeUpdate();
			if (selectedIndex.HasValue)
				SelectedIndex = selectedIndex.Value;
		}

		/// <summary>
		/// Shows the items in the table, which now lists them from the data source.
		/// </summary>
		void ResumeUpdate()
		{
			if (m_dataSource == null)
				m_dataSource = new TableViewDataSource(this);
			tableView.Source = m_dataSource;
			tableView.ReloadData();
		}

		/// <summary>
		/// No separators below the last row: an empty footer ends the table.
		/// </summary>
		void SetNoCachedCombineBlankSeparator()
		{
			tableView.TableFooterView = new UIView();
		}

		/// <summary>
		/// Cancel and Done on the toolbar, as ShowCancelButton and ShowDoneButton ask.
		/// </summary>
		void SetupBottomActionButtons()
		{
			var buttons = new List<UIBarButtonItem>();
			if (ShowCancelButton) {
				if (m_btnCancel == null) {
					m_btnCancel = new UIBarButtonItem(UIBarButtonSystemItem.Cancel, null);
					m_btnCancel.Clicked += OnCancel;
				}
				buttons.Add(m_btnCancel);
			}
			if (ShowDoneButton) {
				if (m_btnDone == null) {
					m_btnDone = new UIBarButtonItem(UIBarButtonSystemItem.Done, null);
					m_btnDone.Clicked += OnOK;
				}
				buttons.Add(m_btnDone);
			}
			SetToolbarItems(buttons.ToArray(), false);
		}

		//Memory in iPad start to shrink
		// Also known as Memory Warning -
		public override void DidReceiveMemoryWarning()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning();

			// Release any cached data, images, etc that aren't in use.
		}

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetNoCachedCombineBlankSeparator();
        }

		public override void ViewWillAppear(bool animated)
		{
			//make sure the toolbar is also in sync
			this.NavigationController.SetToolbarHidden (false, animated);
				
			//Add the extra action buttons on toolbar
			SetupBottomActionButtons ();

			this.NavigationController.SetNavigationBarHidden (false, false);

			base.ViewWillAppear(animated);
		}

		public override void ViewDidDisappear(bool animated)
		{
			base.ViewDidDisappear(animated);

			// Leaving this screen pops the whole navigation stack back to its root.
			if (NavigationController != null)
				NavigationController.PopToRootViewController (false);
		}

		//hook up the cancel event for user to cancel current operation
		public event EventHandler Cancelled;
		/// <summary>
		/// Sets m_cancelled before raising the event, so handlers already see the cancelled state.
		/// </summary>
		void OnCancelled()
		{
			m_cancelled = true;
			if (Cancelled != null)
				Cancelled(this, EventArgs.Empty);
		}

		public override void ViewDidUnload()
		{
			base.ViewDidUnload();
			ReleaseDesignerOutlets();

			if (m_btnCancel != null) {
				m_btnCancel.Clicked -= OnCancel;	
			}
			if (m_btnDone != null ) {
					
				m_btnDone.Clicked -= OnOK;
			}

		}

		/// <summary>
		/// Negative values are ignored and leave the previous selection. Any other value scrolls to
		/// that row in section 0, so it must be below the row count or ScrollToRow fails.
		/// </summary>
		public int SelectedIndex {
			get { return m_selectedIndex; }
			set 
			{
				if (value < 0) {
					return;
				}
				m_selectedIndex = value;
				// Needs the tableView outlet, so it only works after the view has loaded.
				tableView.ScrollToRow(NSIndexPath.FromItemSection(value, 0), UITableViewScrollPosition.Top, true);
				tableView.ReloadData ();
			}
		}

		public event EventHandler SelectedIndexChanged;

		public event EventHandler Done;

		public List<Item> Items {
			get { return m_items; }
		}

	
		void OnDone() {
			if (Done != null) {
					
				Done(this, EventArgs.Empty);
			}
		}


		//user press cancel button
		void OnCancel(object sender, EventArgs evt)
		{
			OnCancelled();
		}

		//user press ok button
		void OnOK(object sender, EventArgs evt)
		{
			OnDone();
		}

		[Outlet]
		UITableView tableView { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (tableView != null) {
				tableView.Dispose ();
				tableView = null;
			}
		}


		/// <summary>
		/// Tapping a row records its index and finishes at once through OnDone;
		/// SelectedIndexChanged is not raised here.
		/// </summary>
		private class TableViewDataSource : UITableViewSource
		{

			SimpleListViewController m_controller;

			public TableViewDataSource(SimpleListViewController controller)
			{
				m_controller = controller;
			}


			public override nint RowsInSection (UITableView tableview, nint section)
			{
				return m_controller.m_items == null ? 0 : m_controller.m_items.Count;
			}

			public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
			{
				var item = m_controller.m_items [(int)indexPath.Row];
				var cell = tableView.DequeueReusableCell ("SimpleListItem") ?? new UITableViewCell (UITableViewCellStyle.Subtitle, "SimpleListItem");
				cell.TextLabel.Text = item.Title;
				cell.DetailTextLabel.Text = item.Detail;
				cell.TextLabel.TextColor = item.IsWarning ? UIColor.Red : UIColor.Black;
				cell.Accessory = indexPath.Row == m_controller.m_selectedIndex ? UITableViewCellAccessory.Checkmark : UITableViewCellAccessory.None;
				return cell;
			}

			public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
			{
				m_controller.m_selectedIndex = (int)indexPath.Row;
				m_controller.OnDone ();
					
			}
		}
	}
}
