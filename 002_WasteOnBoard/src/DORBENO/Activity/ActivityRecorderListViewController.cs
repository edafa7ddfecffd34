using System;
using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Activity;
using Foundation;
using UIKit;

namespace WasteOnBoard.DORBENO.Activity
{
	/// <summary>
	/// The activities tab: lists the activities of the session's jobs. A selected activity goes to
	/// ActivitySelected when it is set (the iPad detail panel), else its detail is pushed.
	/// </summary>
	[Register ("ActivityRecorderListViewController")]
	public class ActivityRecorderListViewController : UITableViewController
	{
		Session m_session;

		/// <summary>
		/// Used by the storyboard; the list shows the app's current session.
		/// </summary>
		public ActivityRecorderListViewController ()
		{
		}

		public ActivityRecorderListViewController (Session session)
		{
			m_session = session;
		}

		public Action<BaseActivity> ActivitySelected { get; set; }

		public Session Session {
			get { return m_session ?? AppDelegateCommon.SharedInstance?.Session; }
			set { m_session = value; }
		}

		/// <summary>
		/// The activities of the session's jobs and the current one, in start-time order.
		/// </summary>
		public List<BaseActivity> Activities {
			get {
				var session = Session;
				var list = new List<BaseActivity> ();
				if (session == null)
					return list;
				if (session.Jobs != null)
					list.AddRange (session.Jobs.SelectMany (j => j.Activities));
				if (session.CurrentActivity != null && !list.Contains (session.CurrentActivity))
					list.Add (session.CurrentActivity);
				list.Sort ();
				return list;
			}
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			TableView.Source = new ActivitySource (this);
		}

		public override void ViewWillAppear (bool animated)
		{
			base.ViewWillAppear (animated);
			TableView.ReloadData ();
		}

		/// <summary>
		/// The detail screen turns the list's selection off while it shows an activity.
		/// </summary>
		public void EnableClick (BaseActivity activity, bool enable)
		{
			TableView.AllowsSelection = enable;
		}

		void Select (BaseActivity activity)
		{
			if (ActivitySelected != null) {
				ActivitySelected (activity);
				return;
			}
			var detail = new ActivityRecorderDetailViewController ();
			detail.Load (activity, EnableClick);
			NavigationController?.PushViewController (detail, true);
		}

		class ActivitySource : UITableViewSource
		{
			const string CellId = "ActivityCell";
			readonly ActivityRecorderListViewController m_owner;
			List<BaseActivity> m_activities = new List<BaseActivity> ();

			public ActivitySource (ActivityRecorderListViewController owner)
			{
				m_owner = owner;
			}

			public override nint RowsInSection (UITableView tableview, nint section)
			{
				m_activities = m_owner.Activities;
				return m_activities.Count;
			}

			public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
			{
				var cell = tableView.DequeueReusableCell (CellId) ?? new UITableViewCell (UITableViewCellStyle.Subtitle, CellId);
				var activity = m_activities [(int)indexPath.Row];
				cell.TextLabel.Text = activity.Title;
				cell.DetailTextLabel.Text = activity.Kind.ToString ();
				return cell;
			}

			public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
			{
				m_owner.Select (m_activities [(int)indexPath.Row]);
			}
		}
	}
}
