/*
 * A modal truck picker. Its table is driven by a TruckListDataSource assigned before the view
 * loads, and the controller keeps its own SelectedItem in step with the data source's selection
 * through the HighlightRow event. Cancel and Done bar buttons are added in ViewDidLoad when their
 * public flags are set. Cancelling raises Cancelled and dismisses; once the view has disappeared,
 * both selections are reset to null. Done raises Done, or dismisses when no one listens.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.TruckList;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.Settings;
using Dalvaria.WasteOnBoard.UILib;


namespace WasteOnBoard.TruckList
{
	[Register("TruckListController")]
	public partial class TruckListController : UIViewController
	{
	    private const string ViewName = "TruckList";
		private UIBarButtonItem m_btnCancel;
		private UIBarButtonItem m_btnDone;
		private TruckListDataSource m_dataSource;
		private Truck m_selectedItem;
		public bool ShowCancelButton;
		public bool ShowDoneButton;
		private bool m_cancelled;
        
        public TruckListController()
        {
        }

        public override void DidReceiveMemoryWarning()
        {
        }

		/// <summary>
		/// Must be set before ViewDidLoad, which installs it on the table. Each assignment
		/// subscribes the highlight handler on the new value.
		/// </summary>
		public TruckListDataSource DataSource
		{ 
			set 
			{ 
				m_dataSource = value;
				if (value!=null)
				{
					value.HighlightRow+=HandleDataSourceHighlightRow;
				}
			}
		}

		/// <summary>
		/// The row of the truck picked in the list is highlighted: that truck is the selection. A row
		/// of another truck coming on the screen changes nothing.
		/// </summary>
		private void HandleDataSourceHighlightRow(object sender, TruckListDataSource.RowEventArgs e)
		{
			// Comparing against m_selectedItem keeps a repeated highlight of the same truck from
			// raising SelectedItemChanged again.
			if (e.Data != null && e.Data == m_dataSource.SelectedItem && e.Data != m_selectedItem)
				SelectedItem = e.Data;
		}

		public Truck SelectedItem
		{
			get { return m_selectedItem; }
			// Raises SelectedItemChanged on every set, including null or an unchanged value.
			set
			{
				m_selectedItem = value;
				var handler = SelectedItemChanged;
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}
		}

		public event System.EventHandler SelectedItemChanged;

		public override void ViewDidLoad()
		{
		    ViewLayoutHelper.LoadPortraitImage(this, @"Images/wrach_Container.png");
			base.ViewDidLoad();
			tableView.Source = m_dataSource;
			// The button flags are read only here, so they must be set before the view loads.
			if (ShowCancelButton)
			{
				m_btnCancel = new UIBarButtonItem(TextConstants.GetText(TextConstants.Label.Cancel), UIBarButtonItemStyle.Bordered, OnCancelled);
				NavigationItem.LeftBarButtonItem = m_btnCancel;
			}
			if (ShowDoneButton)
			{
				m_btnDone = new UIBarButtonItem(TextConstants.GetText(TextConstants.Label.Done), UIBarButtonItemStyle.Done, OnDone);
				NavigationItem.RightBarButtonItem = m_btnDone;
			}
        }

		public override void ViewWillAppear(bool animated)
		{
			base.ViewWillAppear(animated);
			Title = TextConstants.GetText(TextConstants.Label.Truck);
		}



		public override void ViewDidDisappear(bool animated)
		{
			base.ViewDidDisappear(animated);
			// The selection is reset only after a cancel and only once the view is gone; closing
			// with Done keeps it.
			if (m_cancelled)
			{
				m_cancelled = false;
				SelectedItem = null;
				// Reset the selection
				m_dataSource.SelectedItem = null;
			}
		}

		public event EventHandler Cancelled;

		private void OnCancelled(object sender, EventArgs args)
		{

			var handler = Cancelled;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}

			// The flag is set after the Cancelled handlers run, so they still see the current
			// SelectedItem.
			m_cancelled = true;
			DismissModalViewController(true);
		}
        

		public override void ViewDidUnload()
		{
            base.ViewDidUnload();
			m_btnCancel = null;
			m_btnDone = null;
		}

		public event EventHandler SelectedIndexChanged;

		public event EventHandler Done;

		private void OnDone(object sender, EventArgs args)
		{
			var handler = Done;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
			else
			{
				// Dismisses itself only when no Done handler is attached; otherwise closing is
				// left to the handler.
				this.DismissModalViewController(true);
			}
		}

		public class Item
		{
			public string Title;
			public string Detail;
			public bool IsWarning;
			public bool IsSelectable;

			public Item(string title, string detail)
			{
				Title = title;
				Detail = detail;
			}
		}
	}
    
}
