using System;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Activity;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;

namespace WasteOnBoard.JobDetail
{
	/// <summary>
	/// Puts the iPad's detail screens (job, activity, waste disposal) into the detail panel, which
	/// is given the session first.
	/// </summary>
	public static class JobDetailHelper
	{
		public static void ShowJobDetail (Job job, DetailPanelView panel, Session session)
		{
			panel.Session = session;
			panel.SwitchToJobDetail (job);
		}

		public static void ShowActivityDetail (BaseActivity activity, Action<BaseActivity, bool> enableClick, DetailPanelView panel, Session session)
		{
			panel.Session = session;
			panel.SwitchToActivityDetail (activity, enableClick);
		}

		public static void ShowWasteDisposalDetail (WasteDisposalInformation information, DetailPanelView panel, Session session)
		{
			ShowWasteDisposalDetail (information, panel, session, null);
		}

		/// <summary>
		/// The disposal screen shown runs back from its Done button.
		/// </summary>
		public static void ShowWasteDisposalDetail (WasteDisposalInformation information, DetailPanelView panel, Session session, Action back)
		{
			panel.Session = session;
			panel.SwitchToWasteDisposalDetail (information);
			var detail = panel.TopViewController as WasteDisposalDetail.WasteDisposalDetailViewController;
			if (detail != null)
				detail.Back = back;
		}
	}
}
