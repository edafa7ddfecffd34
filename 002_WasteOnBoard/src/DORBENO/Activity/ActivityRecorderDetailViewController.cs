using System;
using Dalvaria.WasteOnBoard.Model.Activity;
using UIKit;

namespace WasteOnBoard.DORBENO.Activity
{
	/// <summary>
	/// Shows one activity. While it is on screen the list it came from takes no clicks.
	/// </summary>
	public class ActivityRecorderDetailViewController : UIViewController
	{
		UILabel m_kindLabel;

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
				m_kindLabel.Text = activity?.Kind.ToString ();
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			m_kindLabel = new UILabel (View.Bounds);
			m_kindLabel.Text = Activity?.Kind.ToString ();
			View.AddSubview (m_kindLabel);
		}

		public override void ViewDidDisappear (bool animated)
		{
			base.ViewDidDisappear (animated);
			m_listClick?.Invoke (Activity, true);
		}
	}
}
