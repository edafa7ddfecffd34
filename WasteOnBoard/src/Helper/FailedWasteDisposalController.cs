/*
 * Shows one row per failure code, labelled with its description. A tap calls back into the
 * controller, which dismisses itself first and then fails the job. The public job field must be
 * set before a code is picked.
 */
using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Helper
{
	/// <summary>
	/// Lists the session's failure codes; picking one closes the screen and fails the job with that
	/// code, then runs OnFailedComplete (a refused failure is shown instead).
	/// </summary>
	public class FailedWasteDisposalController : UITableViewController
	{
		private readonly Session _session;

		public Job job;

		public Action OnFailedComplete;

		public FailedWasteDisposalController(Session session)
		{
			_session = session;
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			// A null FailureCodes list is replaced by an empty one, so the table shows no rows.
			TableView.Source = new FailureCodeSource(this, _session.FailureCodes ?? new List<Code>());
		}

		private void Fail(Code code)
		{
			DismissViewController(true, null);
			// The bool returned by TryJobOperation for the FailJob call decides whether
			// OnFailedComplete runs; the text passed names the code id.
			if (JobProcessHelper.TryJobOperation("Job failed: " + code.Id, () => _session.FailJob(job, code.Id, code.Description)))
				OnFailedComplete?.Invoke();
		}

		private class FailureCodeSource : UITableViewSource
		{
			private readonly FailedWasteDisposalController _owner;
			private readonly List<Code> _codes;

			public FailureCodeSource(FailedWasteDisposalController owner, List<Code> codes)
			{
				_owner = owner;
				_codes = codes;
			}

			public override nint RowsInSection(UITableView tableview, nint section) => _codes.Count;

			public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
			{
				var cell = new UITableViewCell(UITableViewCellStyle.Default, null);
				cell.TextLabel.Text = _codes[(int)indexPath.Row].Description;
				return cell;
			}

			public override void RowSelected(UITableView tableView, NSIndexPath indexPath) => _owner.Fail(_codes[(int)indexPath.Row]);
		}
	}
}
