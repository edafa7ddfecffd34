using System;
using System.Collections.Generic;
using System.Linq;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Foundation;

namespace WasteOnBoard.JobOperationList
{
	[Register ("OperationListViewController")]
	public partial class OperationListViewController : UIViewController
	{
		#region Private Variables

		const string ViewName = "OperationList";
		DataSource m_dataSource;

		#endregion

		#region Constructors

		public OperationListViewController ()
		{
		}

		#endregion

		#region Override Methods

		public override void DidReceiveMemoryWarning ()
		{
			
		}

		/// <summary>
		/// The dispatcher's changes waiting for an answer, a row each; the buttons answer them all,
		/// give the answers (done) or take them back (cancel).
		/// </summary>
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			m_dataSource = new DataSource (this);
			tableView.Source = m_dataSource;
			btnAcceptAll.Clicked += HandleClickedBtnAcceptAll;
			btnRejectAll.Clicked += HandleClickedBtnRejectAll;
			btnCancel.Clicked += HandleClickedBtnCancel;
			btnDone.Clicked += HandleClickedBtnDone;
			btnRejectAll.Enabled = AllowReject;
			ReloadList ();
		}

		/// <summary>
		/// The configuration lets the driver refuse a dispatcher's new or removed job.
		/// </summary>
		static bool AllowReject {
			get { return Dalvaria.WasteOnBoard.Model.Config.ConfigManager.Instance.Configs.AllowDriverToRejectJob; }
		}

		/// <summary>
		/// The jobs shown: those whose last dispatcher change is not answered to the back office yet.
		/// </summary>
		List<Job> m_jobs = new List<Job> ();

		/// <summary>
		/// A change to acknowledge is acknowledged; one to accept or reject is accepted, or
		/// rejected where the driver may refuse it.
		/// </summary>
		static void Answer (JobOperation op, bool accept)
		{
			if (op.PromptType == OperationPrompt.Acknowledge)
				op.Decision = OperationDecision.Acknowledged;
			else
				op.Decision = accept || !AllowReject ? OperationDecision.Accepted : OperationDecision.Rejected;
		}

		#endregion

		#region Private Methods and Operators

		private void HandleClickedBtnRejectAll (object sender, EventArgs e)
		{
			m_jobs.ForEach (job => Answer (job.LastOperation, false));
			ReloadList ();
		}

		private void HandleClickedBtnAcceptAll (object sender, EventArgs e)
		{
			m_jobs.ForEach (job => Answer (job.LastOperation, true));
			ReloadList ();
		}

		/// <summary>
		/// The answers given are taken back; the changes wait for an answer.
		/// </summary>
		private void HandleClickedBtnCancel (object sender, EventArgs e)
		{
			foreach (var job in m_jobs)
				Session.ResetJobOperationToPending (job);
			OnClosing ();
		}

		/// <summary>
		/// The answers go to the session, which carries them out and tells the back office.
		/// </summary>
		private void HandleClickedBtnDone (object sender, EventArgs e)
		{
			Session.CommitJobOperations ();
			OnClosing ();
		}

		#endregion

		#region Public Methods and Operators

		public event EventHandler Closing;

		/// <summary>
		/// The handler is copied to a local first, so a subscriber removed between the null check
		/// and the call cannot cause a null reference.
		/// </summary>
		void OnClosing ()
		{
			var ev = Closing;
			if (ev != null)
				ev (this, EventArgs.Empty);
		}

		public Session Session { get; set; }

		#endregion

		/// <summary>
		/// Shows the session's changes waiting for an answer (new ones that came meanwhile too).
		/// </summary>
		internal void ReloadList ()
		{
			m_jobs = Session.Jobs.Where (j => j.HasRemoteUpdateNotCommitted).ToList ();
			tableView.ReloadData ();
		}

		#region Nested Classes

		/// <summary>
		/// The source keeps its owning controller so row callbacks can reach the controller's
		/// state.
		/// </summary>
		class DataSource : UITableViewSource
		{
			OperationListViewController m_controller;

			public DataSource (OperationListViewController controller)
			{
				m_controller = controller;
			}

			public override nint RowsInSection (UITableView tableview, nint section)
			{
				return m_controller.m_jobs.Count;
			}

			public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
			{
				var cell = tableView.DequeueReusableCell (OperationItemCell.ReusableId) as OperationItemCell ?? new OperationItemCell (OperationItemCell.ReusableId);
				var job = m_controller.m_jobs [(int)indexPath.Row];
				cell.UpdateCell (m_controller.Session, job.LastOperation);
				return cell;
			}

			/// <summary>
			/// A tap on a change answers it: accepted (or acknowledged), then rejected on the next
			/// tap where the driver may refuse it.
			/// </summary>
			public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
			{
				var op = m_controller.m_jobs [(int)indexPath.Row].LastOperation;
				Answer (op, op.Decision != OperationDecision.Accepted);
				m_controller.ReloadList ();
			}
		}

		#endregion
	}
}
