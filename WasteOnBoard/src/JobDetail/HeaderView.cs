/*
 * Shows the header of a job's detail: its title, place in the route, state and last change time,
 * with buttons to start, resume, complete, pause, fail, reset or reassign the job. The job comes
 * from WasteInformation, and the operations go through the stored session and
 * Helper.JobProcessHelper. After an operation succeeds, the header redraws and raises JobChanged
 * and RefreshJobList so that the owner and the job list follow. UpdateView decides which buttons
 * show from the job's state and HideButtons. WasteInformation must be set before Job or Session,
 * since both setters write into it.
 */
using System;
using System.Collections.Generic;
using Foundation;
using UIKit;

using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Util;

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
		
		/// <summary>
		/// Sets LogSource once to the class name, "HeaderView", which is used as the source tag in
		/// log calls.
		/// </summary>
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
			// Removes the cell's first subview together with its constraints, then wires each of
			// the five buttons to one handler.
			Subviews[0].RemoveConstraints(Subviews[0].Constraints);
			Subviews[0].RemoveFromSuperview();
			btnComplete.TouchUpInside += HandleBtnCompleteTouchUpInside;
			btnFail.TouchUpInside += HandleBtnFailTouchUpInside;
			btnReassign.TouchUpInside += HandleBtnReassignTouchUpInside;
			btnResetToUncompleted.TouchUpInside += HandleBtnResetToUncompletedTouchUpInside;
			btnTest.TouchUpInside += HandleBtnPauseTouchUpInside;
		}

		private Session m_session;

		/// <summary>
		/// Null until WasteInformation and its job are set; UpdateView checks for this, while the
		/// button handlers expect a job to be there.
		/// </summary>
		private Job CurrentJob => WasteInformation?.Job;

		/// <summary>
		/// A job not started (again) is started by this button, a paused one resumed, any other completed.
		/// </summary>
		private static bool CanStart(Job job)
		{
			return job.JobStatus == JobStatus.NotStarted || job.JobStatus == JobStatus.Uncompleted
				|| job.JobStatus == JobStatus.PendingToAdd || job.JobStatus == JobStatus.Rejected;
		}

		private void HandleBtnCompleteTouchUpInside (object sender, EventArgs args)
		{
			var job = CurrentJob;
			// One button serves three operations and matches the title UpdateView gives it: Start
			// when CanStart is true, Resume when the job is Paused (both call StartJob), and
			// Complete otherwise.
			if (CanStart(job))
				RunJobOperation(ActionStartJob, () => m_session.StartJob(job));
			else if (job.JobStatus == JobStatus.Paused)
				RunJobOperation(ActionResumeJob, () => m_session.StartJob(job));
			else
				CompleteJob();
		}

		private void CompleteJob()
		{
			var job = CurrentJob;
			RunJobOperation(ActionCompleteJob, () => {
				// The check runs inside the operation, so a job that may not be completed throws
				// before TryToCompleteJob is reached.
				CheckCompleteOrFail(job);
				Helper.JobProcessHelper.TryToCompleteJob(job, m_session, WasteInformation, job.WasteFlowNumber);
			});
		}

		/// <summary>
		/// Complete and fail are offered only for a job that is worked on (AllowCompleteOrFail).
		/// </summary>
		private static void CheckCompleteOrFail(Job job)
		{
			if (!job.AllowCompleteOrFail)
				throw new InvalidOperationException(string.Format(TextConstants.GetText("A job that is {0} can't be completed or failed."), EnumDescriptionAttribute.TextOf(job.JobStatus)));
		}

		private void HandleBtnPauseTouchUpInside (object sender, EventArgs args)
		{
			var job = CurrentJob;
			// The action text carries the job number, so job 42 gives "42 to pauze".
			RunJobOperation(string.Format(ActionJobToPause, job.JobNumber), () => m_session.PauseJob(job));
		}

		/// <summary>
		/// Runs a change of the job's state through the session. A change the job's rules refuse is
		/// shown to the driver, and nothing is sent; a done one refreshes the job and the list.
		/// </summary>
		private void RunJobOperation(string action, Action operation)
		{
			// When TryJobOperation returns false, the header is not redrawn and no change is
			// announced.
			if (!Helper.JobProcessHelper.TryJobOperation(action, operation))
				return;
			UpdateView();
			OnJobChanged();
		}

		/// <summary>
		/// The owner (the job detail) and the job list follow the job's new state.
		/// </summary>
		private void OnJobChanged()
		{
			JobChanged?.Invoke(this, EventArgs.Empty);
			RefreshJobList?.Invoke();
		}

		public event EventHandler JobChanged;
		
		private void HandleBtnReassignTouchUpInside(object sender, EventArgs e)
		{
			// Fetches the trucks asynchronously; the answer arrives in
			// OnGetTrucksInGroupsCompleted, which moves to the main thread itself.
			AppDelegateCommon.SharedInstance.Session.GetTrucksInGroupsAsync(true, OnGetTrucksInGroupsCompleted);
		}

		/// <summary>
		/// The trucks to reassign the job to are offered in a list; the one picked gets the job.
		/// </summary>
		private void OnGetTrucksInGroupsCompleted(List<TruckGroup> trucks, string error)
		{
			// The callback touches the UI, so all of it runs on the main thread.
			InvokeOnMainThread(() => {
				if (error != null) {
					AppDelegateCommon.SharedInstance.ShowAlert(TextConstants.GetText("Reassign"), error, TextConstants.GetText(TextConstants.Label.Done));
					return;
				}
				// The job is read when the truck list arrives, not when the button was tapped.
				var job = CurrentJob;
				var list = new TruckList.TruckListController { DataSource = new Dalvaria.WasteOnBoard.UILib.TruckList.TruckListDataSource(trucks), ShowCancelButton = true };
				var nav = new UINavigationController(list);
				// Picking or cancelling closes the list, but only a picked truck runs the
				// reassignment; truck 12 gives the action text "Reassigned to truck 12".
				list.SelectedItemChanged += (s, e) => {
					nav.DismissViewController(true, null);
					if (list.SelectedItem != null)
						RunJobOperation("Reassigned to truck " + list.SelectedItem.TruckNo, () => m_session.ReassignJobToTruck(job, list.SelectedItem, true));
				};
				AppDelegateCommon.SharedInstance.ShowAlert(nav);
			});
		}

		/// <summary>
		/// The job is failed with a reason code picked from the session's failure codes.
		/// </summary>
		private void HandleBtnFailTouchUpInside (object sender, EventArgs args)
		{
			var job = CurrentJob;
			// Only the complete-or-fail check runs through TryJobOperation here; a refused job
			// stops before any failure code is asked for.
			if (!Helper.JobProcessHelper.TryJobOperation("Fail job " + job.JobNumber, () => CheckCompleteOrFail(job)))
				return;
			// TryToFailJob gets the fail button and a callback, and the header refreshes and
			// announces the change only when that callback runs.
			Helper.JobProcessHelper.TryToFailJob(btnFail, job, m_session, () => {
				Logger.Info(LogSource, ActionFailureJob);
				UpdateView();
				OnJobChanged();
			});
		}
		
		private void HandleBtnResetToUncompletedTouchUpInside(object sender, EventArgs e)
		{
			var job = CurrentJob;
			RunJobOperation(ActionResetJob, () => m_session.ResetJobToUncomplete(job));
		}
		

		#region IHierarchyCardItem

        public event EventHandler CardItemUpdated
        {
            // The accessors are empty, so handlers added here are dropped and never called.
            add { }
            remove { }
        }

	    /// <summary>
	    /// The view two levels above the cell is handed out as the card.
	    /// </summary>
	    public UIView CardView => Superview.Superview;

	    public Job Job
		{
			set
			{
				// Writes into WasteInformation, which must already be set, then redraws.
				WasteInformation.Job = value;
				UpdateView();
			}
		}
		public Session Session
		{
			set
			{
				// Kept for the button operations and for the reassign button's enabled state.
				m_session = value;
				WasteInformation.Session = value;
				UpdateView();
			}
		}

		public bool HideButtons { get; set; }

	    /// <summary>
	    /// The job's title, place in the route, state and last change, and the operations its state offers.
	    /// </summary>
	    public void UpdateView()
	    {
		    var job = CurrentJob;
		    // Returns early when there is no job or the outlets are not loaded yet.
		    if (job == null || labJobTitle == null)
			    return;
		    // Customer "North Depot" with service "Skip exchange" gives "North Depot : Skip
		    // exchange"; an empty service shows the customer alone.
		    labJobTitle.Text = string.IsNullOrEmpty(job.ServiceDescription) ? job.CustName : string.Format(CombinedLabels, job.CustName, job.ServiceDescription);
		    labJobSequence.Text = job.SequenceDisplay;
		    labStateTitle.Text = TextConstants.GetText(StatusLabel);
		    labJobStatusDesc.Text = EnumDescriptionAttribute.TextOf(job.JobStatus);
		    labUpdateTitle.Text = TextConstants.GetText("Updated");
		    // Shows the time of the first log entry in the general short date-time form ("g");
		    // with no logs the label is left empty.
		    labLastUpdatedTime.Text = job.Logs.Count == 0 ? string.Empty : job.Logs[0].EventTime.ToString("g");

		    // Completed or Failed counts as finished, and only then is Reset shown.
		    var finished = job.JobStatus == JobStatus.Completed || job.JobStatus == JobStatus.Failed;
		    btnComplete.SetTitle(TextConstants.GetText(CanStart(job) ? "Start" : job.JobStatus == JobStatus.Paused ? "Resume" : "Complete"), UIControlState.Normal);
		    btnTest.SetTitle(TextConstants.GetText("Pause"), UIControlState.Normal);
		    btnFail.SetTitle(TextConstants.GetText("Fail"), UIControlState.Normal);
		    btnResetToUncompleted.SetTitle(TextConstants.GetText("Reset"), UIControlState.Normal);
		    btnReassign.SetTitle(TextConstants.GetText("Reassign"), UIControlState.Normal);
		    // HideButtons hides every operation button; Pause also needs the job to be Processing.
		    btnComplete.Hidden = btnFail.Hidden = HideButtons;
		    btnTest.Hidden = HideButtons || job.JobStatus != JobStatus.Processing;
		    btnResetToUncompleted.Hidden = HideButtons || !finished;
		    // Reset shows for a finished job but stays disabled unless the job allows the reset.
		    btnResetToUncompleted.Enabled = job.CanAllowResetToUncompleted;
		    btnReassign.Hidden = HideButtons;
		    // Reassign is disabled when there is no session or when the session does not allow it.
		    btnReassign.Enabled = m_session != null && m_session.AllowReassignJob;
	    }

	    #endregion
	}
}
