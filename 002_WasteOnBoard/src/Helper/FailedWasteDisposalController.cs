using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Helper
{
	/// <summary>
	/// Lists the session's failure codes; picking one fails the job with that code, closes the
	/// screen and runs OnFailedComplete.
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
			TableView.Source = new FailureCodeSource(this, _session.FailureCodes ?? new List<Code>());
		}

		private void Fail(Code code)
		{
			_session.FailJob(job, code.Id, code.Description);
			DismissViewController(true, null);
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
