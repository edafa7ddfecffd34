/*
 * Top-level configuration screen listing the shared session's code lists through a
 * ConfigItemsTableViewSource. Selecting an item pushes a CodeListEditorViewController over that
 * item's list. Save and Cancel only raise events, so closing the screen and keeping the data are
 * left to the listener.
 */
using System;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.ConfigEditor
{
	[Register("ConfigEditorViewController")]
	public class ConfigEditorViewController : UIViewController
	{
		const string ViewName = "ConfigEditorView";
		ConfigItemsTableViewSource m_dataSource;

		public ConfigEditorViewController ()
			:base (ViewName, null)
		{
			// The source is built at construction from the shared session and reads its lists at
			// once, so that session must already exist.
			this.m_dataSource = new ConfigItemsTableViewSource (AppDelegateCommon.SharedInstance.Session);
		}
		
		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
		}
		
		#region View lifecycle

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();

			this.configItemsTableView.Source = this.m_dataSource;
			this.configItemsTableView.ReloadData ();

			this.NavigationItem.LeftBarButtonItem = new UIBarButtonItem (UIBarButtonSystemItem.Cancel, HandleBtnCancelClicked);
			this.NavigationItem.RightBarButtonItem = new UIBarButtonItem (UIBarButtonSystemItem.Save, HandleBtnSaveClicked);
			// A config item opens its code list for editing.
			this.m_dataSource.SelectedItemChanged += delegate(object a, EventArgs c) {
				var item = this.m_dataSource.SelectedItem;
				// RowSelected sets a null item for rows outside the first section, and nothing is
				// opened for those.
				if (item == null)
					return;
				// The editor's title is the item's title.
				var editor = new CodeListEditorViewController { Title = item.Title };
				this.NavigationController.PushViewController (editor, true);
				// The list goes into the editor's table, once its view is there.
				if (editor.View != null)
					editor.CodeList = item.Data as System.Collections.Generic.List<Code>;
			};
		}

		public override void ViewDidUnload ()
		{
			this.ReleaseDesignerOutlets();
			base.ViewDidUnload ();
		}
		
		/// <summary>
		/// Only the detail texts are recomputed from the new session. The table is then reloaded,
		/// which needs the view's outlet.
		/// </summary>
		public Session Session
		{
			set {
				this.m_dataSource.Session = value;
				this.UpdateView ();
			}
		}
		
		private void UpdateView()
		{
			// update the main table view
			this.configItemsTableView.ReloadData ();
		}

		#endregion
	
		public event EventHandler Saved;
		
		/// <summary>
		/// Save raises Saved and nothing else.
		/// </summary>
		private void HandleBtnSaveClicked (object sender, EventArgs e)
		{
			if (this.Saved != null)
				this.Saved (this, EventArgs.Empty);
		}
		
		public event EventHandler Cancelled;
		
		/// <summary>
		/// Cancel raises Cancelled and nothing else.
		/// </summary>
		private void HandleBtnCancelClicked (object sender, EventArgs e)
		{
			if (this.Cancelled != null)
				this.Cancelled (this, EventArgs.Empty);
		}

		#region Outlets

		[Outlet]
		UITableView configItemsTableView { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (configItemsTableView != null) {
				configItemsTableView.Dispose ();
				configItemsTableView = null;
			}
		}

		#endregion
	}
}
