using System;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Summary
{
	[Register("SummaryViewController")]
	public class SummaryViewController : UIViewController
	{
		const string ViewName = "SummaryView";

		SummaryTableDataSource m_dataSource;
		
		public SummaryViewController ()
			:base (ViewName, null)
		{
			this.m_dataSource = new SummaryTableDataSource ();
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

			// The source is attached on load; Session may be set before this.
			this.tableView.Source = this.m_dataSource;

			this.NavigationItem.RightBarButtonItem = new UIBarButtonItem (
				UIBarButtonSystemItem.Done, delegate(object a, EventArgs c) {
					if (this.Done != null)
						this.Done (this, EventArgs.Empty);
				});
		}
		
		public event EventHandler Done;
		
		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();
		}
		
		/// <summary>
		/// Setting the session reloads the table at once, and again on each statistics update.
		/// </summary>
		public Session Session
		{
			set {
				this.m_dataSource.Session = value;
				value.Statistics.Updated += HandleSessionStatisticsUpdated;
				this.UpdateList ();
			}
		}

		void HandleSessionStatisticsUpdated (object sender, System.EventArgs e)
		{
			this.UpdateList ();
		}
		
		/// <summary>
		/// Before its view is loaded there is no table yet; it shows the rows when it loads.
		/// </summary>
		public void UpdateList()
		{
			this.tableView?.ReloadData();
		}
		
		#endregion

		#region Outlets

		[Outlet]
		UITableView tableView { get; set; }

		#endregion
	}
}
