/*
 * Lists the jobs of a session that have a waste type, one row each, with the sequence number as
 * title and the waste type as subtitle. The filtered list is taken once in the constructor, so
 * jobs that get a waste type later do not appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.DORBENO.JobFeedbackList
{
	/// <summary>
	/// Lists the session's jobs that have waste to give feedback on: sequence and waste type.
	/// </summary>
	public class JobFeedbackListController : UITableViewController
	{
		private readonly List<Job> m_jobs;

		public JobFeedbackListController (Session session)
		{
			m_jobs = session.Jobs.Where (j => j.WasteType != null).ToList ();
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			TableView.Source = new JobSource (m_jobs);
		}

		class JobSource : UITableViewSource
		{
			private readonly List<Job> m_jobs;

			public JobSource (List<Job> jobs)
			{
				m_jobs = jobs;
			}

			public override nint RowsInSection (UITableView tableview, nint section)
			{
				return m_jobs.Count;
			}

			public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
			{
				var job = m_jobs [(int)indexPath.Row];
				// Every row gets a new cell with no reuse identifier, so nothing is recycled.
				var cell = new UITableViewCell (UITableViewCellStyle.Subtitle, null);
				cell.TextLabel.Text = job.Sequence.ToString ();
				cell.DetailTextLabel.Text = job.WasteType;
				return cell;
			}
		}
	}
}
