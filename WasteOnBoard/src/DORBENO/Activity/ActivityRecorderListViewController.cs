using System;
using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Activity;
using Foundation;
using UIKit;
using WasteOnBoard.DORBENO.Break;

namespace WasteOnBoard.DORBENO.Activity
{
	/// <summary>
	/// The activities tab: the activities the truck can start (refuel, repair, maintenance, a break of
	/// the team, waiting with a reason), or the end of the one running, then the activities of the
	/// session's jobs and those it reported. A selected activity goes to ActivitySelected when it is set
	/// (the iPad detail panel), else its detail is pushed.
	/// </summary>
	[Register ("ActivityRecorderListViewController")]
	public class ActivityRecorderListViewController : UITableViewController
	{
		const int StartSection = 0;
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
		/// The activities of the session's jobs and those it reported, in start-time order.
		/// </summary>
		public List<BaseActivity> Activities {
			get {
				var session = Session;
				var list = new List<BaseActivity> ();
				if (session == null)
					return list;
				if (session.Jobs != null)
					list.AddRange (session.Jobs.SelectMany (j => j.Activities));
				list.AddRange (session.Activities.Where (a => !list.Contains (a)));
				list.Sort ();
				return list;
			}
		}

		/// <summary>
		/// What the first section offers: the end of the activity or break running, else the
		/// activities to start.
		/// </summary>
		public List<BaseActivity> Offered {
			get {
				var session = Session;
				if (session == null)
					return new List<BaseActivity> ();
				if (session.DriversTeam != null && session.DriversTeam.DriverBreaksCurrent.Any ())
					return new List<BaseActivity> { new BreakActivity (OnBreakClick) };
				if (session.CurrentActivity != null && session.CurrentActivity.CurrentState == ActivityState.Started)
					return new List<BaseActivity> { session.CurrentActivity };
				return new List<BaseActivity> { new RefuellingActivity (), new RepairActivity (), new MaintainceActivity (),
					new BreakActivity (OnBreakClick), new DefaultActivity (DefaultActivity.ActivityReasonType.Waiting, RouteId) };
			}
		}

		int RouteId {
			get { return Session.CurrentRoute == null ? 0 : Session.CurrentRoute.RouteUniqueId; }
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

		/// <summary>
		/// An offered activity starts (waiting after its reason is chosen) and shows; the one running
		/// ends.
		/// </summary>
		void Offer (BaseActivity activity)
		{
			var breakActivity = activity as BreakActivity;
			if (breakActivity != null)
				breakActivity.OnClick ();
			else if (activity.CurrentState == ActivityState.Started) {
				Report (activity, ActivityState.Ended);
				// the detail panel shows it ended
				ActivitySelected?.Invoke (activity);
			}
			else if (activity is DefaultActivity)
				AskReason ((DefaultActivity)activity);
			else {
				Report (activity, ActivityState.Started);
				Select (activity);
			}
		}

		void AskReason (DefaultActivity waiting)
		{
			var reasons = (DefaultActivity.ActivityReasonType[])Enum.GetValues (typeof (DefaultActivity.ActivityReasonType));
			var sheet = UIAlertController.Create ("Reason", null, UIAlertControllerStyle.ActionSheet);
			foreach (var reason in reasons)
				sheet.AddAction (UIAlertAction.Create (new DefaultActivity (reason, 0).Title, UIAlertActionStyle.Default, a => {
					waiting.ReasonType = reason;
					Report (waiting, ActivityState.Started);
					Select (waiting);
				}));
			sheet.AddAction (UIAlertAction.Create ("Cancel", UIAlertActionStyle.Cancel, null));
			PresentViewController (sheet, true, null);
		}

		void Report (BaseActivity activity, ActivityState state)
		{
			activity.CurrentState = state;
			if (state == ActivityState.Started) {
				activity.StartTime = DateTime.Now;
				activity.RouteUniqueIdReference = RouteId;
			} else
				activity.EndTime = DateTime.Now;
			Session.ReportActivity (activity);
			TableView.ReloadData ();
		}

		/// <summary>
		/// The team's break: the working drivers start one, or the breaks running end (as the home's
		/// break button does).
		/// </summary>
		void OnBreakClick (object sender, EventArgs e)
		{
			if (Session.DriversTeam.DriverBreaksCurrent.Any ())
				new BreakViewController ().EndBreak ();
			else
				new BreakViewController ().TryStartBreak ();
			TableView.ReloadData ();
		}

		class ActivitySource : UITableViewSource
		{
			const string CellId = "ActivityCell";
			readonly ActivityRecorderListViewController m_owner;
			List<BaseActivity> m_offered = new List<BaseActivity> ();
			List<BaseActivity> m_activities = new List<BaseActivity> ();

			public ActivitySource (ActivityRecorderListViewController owner)
			{
				m_owner = owner;
			}

			public override nint NumberOfSections (UITableView tableView)
			{
				return 2;
			}

			public override string TitleForHeader (UITableView tableView, nint section)
			{
				return section == StartSection ? null : "Activities";
			}

			public override nint RowsInSection (UITableView tableview, nint section)
			{
				if (section == StartSection)
					return (m_offered = m_owner.Offered).Count;
				m_activities = m_owner.Activities;
				return m_activities.Count;
			}

			public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
			{
				var cell = tableView.DequeueReusableCell (CellId) ?? new UITableViewCell (UITableViewCellStyle.Subtitle, CellId);
				if (indexPath.Section == StartSection) {
					var offered = m_offered [(int)indexPath.Row];
					var running = offered.CurrentState == ActivityState.Started || (offered is BreakActivity && m_offered.Count == 1);
					cell.TextLabel.Text = (running ? "End: " : "Start: ") + offered.Title;
					cell.DetailTextLabel.Text = null;
					return cell;
				}
				var activity = m_activities [(int)indexPath.Row];
				cell.TextLabel.Text = activity.Title;
				cell.DetailTextLabel.Text = string.Format ("{0:HH:mm} - {1:HH:mm}", activity.StartTime, activity.EndTime);
				return cell;
			}

			public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
			{
				if (indexPath.Section == StartSection)
					m_owner.Offer (m_offered [(int)indexPath.Row]);
				else
					m_owner.Select (m_activities [(int)indexPath.Row]);
			}
		}
	}
}
