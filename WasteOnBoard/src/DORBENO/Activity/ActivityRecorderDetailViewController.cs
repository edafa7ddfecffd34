using System;
using Dalvaria.WasteOnBoard.Model.Activity;
using UIKit;
using WasteOnBoard.DORBENO.Activity.Detail;

namespace WasteOnBoard.DORBENO.Activity
{
	/// <summary>
	/// Shows one activity: its kind and times, and a refuelling's details (ActivityRefuelCell), which
	/// can be filled in while it runs. While it is on screen the list it came from takes no clicks.
	/// </summary>
	public class ActivityRecorderDetailViewController : UIViewController
	{
		UILabel m_kindLabel;
		UILabel m_timeLabel;
		ActivityRefuelCell m_refuelCell;

		public BaseActivity Activity { get; private set; }

		Action<BaseActivity, bool> m_listClick;

		/// <summary>
		/// Shows the activity; listClick(activity, false) now, (activity, true) when it leaves.
		/// </summary>
		public void Load (BaseActivity activity, Action<BaseActivity, bool> listClick)
		{
			m_listClick?.Invoke (Activity, true);
			Activity = activity;
			m_listClick = listClick;
			m_listClick?.Invoke (activity, false);
			Title = activity?.Title;
			if (IsViewLoaded)
				UpdateView ();
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			m_kindLabel = new UILabel (new CoreGraphics.CGRect (20, 10, 400, 30));
			m_timeLabel = new UILabel (new CoreGraphics.CGRect (20, 40, 400, 30));
			View.AddSubviews (m_kindLabel, m_timeLabel);
			UpdateView ();
		}

		/// <summary>
		/// The refuel card comes for a refuelling and goes for any other activity.
		/// </summary>
		void UpdateView ()
		{
			m_kindLabel.Text = Activity?.Kind.ToString ();
			m_timeLabel.Text = Activity == null ? null : string.Format ("{0:HH:mm} - {1:HH:mm}", Activity.StartTime, Activity.EndTime);
			m_refuelCell?.RemoveFromSuperview ();
			m_refuelCell = null;
			var refuel = Activity as RefuellingActivity;
			if (refuel == null)
				return;
			m_refuelCell = (ActivityRefuelCell)ActivityRefuelCell.Nib.Instantiate (null, null) [0];
			m_refuelCell.RefuellingActivity = refuel;
			m_refuelCell.Frame = new CoreGraphics.CGRect (0, 80, View.Bounds.Width, m_refuelCell.Frame.Height);
			View.AddSubview (m_refuelCell);
			m_refuelCell.EnableView (refuel.CurrentState != ActivityState.Ended);
		}

		public override void ViewDidDisappear (bool animated)
		{
			base.ViewDidDisappear (animated);
			m_listClick?.Invoke (Activity, true);
		}
	}
}
