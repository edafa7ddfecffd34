using System;
using System.Collections.Generic;
using Foundation;
using UIKit;

using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.JobDetail
{
    [Register("HeaderView")]
	public class HeaderView: UITableViewCell, IUpdatableView
	{
		public static readonly NSString Key = new NSString ("HeaderView");
		public static readonly UINib Nib;
		
		const string CombinedLabels			= "{0} : {1}";
		static readonly string StatusLabel	= "Status";
        private const string ActionResetJob = "Job reset";
		/// <summary>
		/// Format string for an action; {0} takes the action name.
		/// </summary>
		private const string ActionJobToPause = "{0} to pauze";
		private const string ActionResumeJob = "Resume job from pauze";
		private const string ActionStartJob = "Starting job";
        private const string ActionCompleteJob = "Completing job";
        private const string ActionFailureJob = "Job failed";
        

		private const string ViewName = "JobDetailHeader";

	    private const string ActionResetToPedding = "PeddingToAdd";
		private const string ErrorRouteNotSet = "Route not set headerview";
		
		static readonly string LogSource;
		private UINavigationController m_truckListNav;
		
		static HeaderView()
		{
			LogSource = typeof(HeaderView).Name;
		}

		public HeaderView (IntPtr handle) : base (handle)
		{
		}



		#region Outlets

		[Outlet]
		UIButton btnComplete { get; set; }

		public WasteDisposalInformation WasteInformation { get; set; }

		public Action RefreshJobList { get; set; }

		[Outlet]
		UIButton btnFail { get; set; }
		

		[Outlet]
		UIButton btnReassign { get; set; }

		[Outlet]
		UIButton btnResetToUncompleted { get; set; }

		[Outlet]
		UIButton btnTest { get; set; }

		[Outlet]
		UIImageView imgJobStatusIcon { get; set; }

		[Outlet]
		UIImageView imgJobStatusIcon2 { get; set; }

		[Outlet]
		UILabel labJobSequence { get; set; }

		[Outlet]
		UILabel labJobStatusDesc { get; set; }

		[Outlet]
		UILabel labJobTitle { get; set; }

		[Outlet]
		UILabel labLastUpdatedTime { get; set; }

		[Outlet]
		UILabel labStateTitle { get; set; }

		[Outlet]
		UILabel labUpdateTitle { get; set; }

		private void ReleaseDesignerOutlets()
		{
			if (btnComplete != null) {
				btnComplete.Dispose ();
				btnComplete = null;
			}
			if (btnFail != null) {
				btnFail.Dispose ();
				btnFail = null;
			}
			if (btnReassign != null) {
				btnReassign.Dispose ();
				btnReassign = null;
			}
			if (btnResetToUncompleted != null) {
				btnResetToUncompleted.Dispose ();
				btnResetToUncompleted = null;
			}
			if (btnTest != null) {
				btnTest.Dispose ();
				btnTest = null;
			}
			if (imgJobStatusIcon != null) {
				imgJobStatusIcon.Dispose ();
				imgJobStatusIcon = null;
			}
			if (imgJobStatusIcon2 != null) {
				imgJobStatusIcon2.Dispose ();
				imgJobStatusIcon2 = null;
			}
			if (labJobSequence != null) {
				labJobSequence.Dispose ();
				labJobSequence = null;
			}
			if (labJobStatusDesc != null) {
				labJobStatusDesc.Dispose ();
				labJobStatusDesc = null;
			}
			if (labJobTitle != null) {
				labJobTitle.Dispose ();
				labJobTitle = null;
			}
			if (labLastUpdatedTime != null) {
				labLastUpdatedTime.Dispose ();
				labLastUpdatedTime = null;
			}
			if (labStateTitle != null) {
				labStateTitle.Dispose ();
				labStateTitle = null;
			}
			if (labUpdateTitle != null) {
				labUpdateTitle.Dispose ();
				labUpdateTitle = null;
			}
		}
		#endregion

		public override void AwakeFromNib ()
		{
			// Constraints are removed before the first subview itself is taken out of the
			// hierarchy.
			Subviews[0].RemoveConstraints(Subviews[0].Constraints);
			Subviews[0].RemoveFromSuperview();
		}

		private void HandleBtnCompleteTouchUpInside (object sender, EventArgs args)
		{
		}

		private void CompleteJob()
		{
		}
		
		private void HandleBtnReassignTouchUpInside(object sender, EventArgs e)
		{
			// Walks up the superview chain to the enclosing table view. This throws if no
			// UITableView ancestor exists, because view becomes null.
			var view = Superview;
			while (!(view is UITableView))
				view = view.Superview;
			var tableView = view as UITableView;
			// Expects the table's delegate to be a UIViewController, so that its navigation
			// controller can be reached.
			var nav = ((UIViewController)(object)tableView.Delegate).NavigationController;
			
			AppDelegateCommon.SharedInstance.Session.GetTrucksInGroupsAsync(true, OnGetTrucksInGroupsCompleted);
		}

		private void OnGetTrucksInGroupsCompleted(List<TruckGroup> trucks, string error)
		{
		}

		private void HandleBtnFailTouchUpInside (object sender, EventArgs args)
		{
		}
		
		private void HandleBtnResetToUncompletedTouchUpInside(object sender, EventArgs e)
		{
		}
		

		#region IHierarchyCardItem

        /// <summary>
        /// Empty accessors: subscribers are dropped and this event is never raised.
        /// </summary>
        public event EventHandler CardItemUpdated
        {
            add { }
            remove { }
        }

	    /// <summary>
	    /// Expects the cell to be nested two levels deep, e.g. inside the table view's wrapper, so
	    /// that the grandparent is the card.
	    /// </summary>
	    public UIView CardView => Superview.Superview;

	    public Job Job
		{
			set
			{
				// WasteInformation must be assigned before Job or Session is set, or this throws.
				WasteInformation.Job = value;
				UpdateView();
			}
		}
		public Session Session
		{
			set
			{
				WasteInformation.Session = value;
				UpdateView();
			}
		}

		public bool HideButtons { get; set; }

	    public void UpdateView()
	    {
	    }

	    #endregion
	}
}
