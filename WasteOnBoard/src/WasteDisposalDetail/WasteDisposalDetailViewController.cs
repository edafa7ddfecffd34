using System;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using UIKit;

namespace WasteOnBoard.WasteDisposalDetail
{
	/// <summary>
	/// Shows one waste disposal: its tip site. Done runs Back, which the app delegate sets to
	/// leave the screen.
	/// </summary>
	public class WasteDisposalDetailViewController : UIViewController
	{
		UILabel m_siteLabel;

		public Action Back { get; set; }

		public WasteDisposalInformation Information { get; private set; }

		Dalvaria.WasteOnBoard.Model.Session m_session;

		/// <summary>
		/// Shows the session's latest waste disposal (again each time the screen appears).
		/// </summary>
		public Dalvaria.WasteOnBoard.Model.Session Session {
			set {
				m_session = value;
				Load (value.WasteDisposalModel.Last);
			}
		}

		public override void ViewWillAppear (bool animated)
		{
			base.ViewWillAppear (animated);
			if (m_session != null)
				Load (m_session.WasteDisposalModel.Last);
		}

		public void Load (WasteDisposalInformation information)
		{
			Information = information;
			Title = information?.WasteDisposalLocation?.Name;
			if (IsViewLoaded)
				m_siteLabel.Text = Title;
		}

		/// <summary>
		/// Leaves the screen through the navigation stack it is in.
		/// </summary>
		public void PopViewControllerAnimated (bool animated)
		{
			NavigationController?.PopViewController (animated);
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			m_siteLabel = new UILabel (View.Bounds);
			m_siteLabel.Text = Title;
			View.AddSubview (m_siteLabel);
			NavigationItem.RightBarButtonItem = new UIBarButtonItem ("Done", UIBarButtonItemStyle.Done, (s, e) => Back?.Invoke ());
		}
	}
}
