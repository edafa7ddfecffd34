using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Questionnaire;

namespace WasteOnBoard.DORBENO.Questionnaire
{
	/// <summary>
	/// Lists a question's answers, the current one checked; picking a row makes it the answer.
	/// </summary>
	public class PredefinedAnswerDatasource : UITableViewSource
	{
		static readonly NSString CellId = new NSString("PredefinedAnswer");
		readonly ListQuestion _question;

		public PredefinedAnswerDatasource(ListQuestion question)
		{
			_question = question;
		}

		/// <summary>
		/// Told when a row was picked as the answer.
		/// </summary>
		public Action Picked { get; set; }

		public override nint RowsInSection(UITableView tableview, nint section)
		{
			return _question.Answers == null ? 0 : _question.Answers.Count;
		}

		public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
		{
			var answer = _question.Answers[(int)indexPath.Row];
			var cell = new UITableViewCell(UITableViewCellStyle.Default, CellId);
			cell.TextLabel.Text = answer.Description;
			cell.Accessory = answer == _question.CurrentAnswer ? UITableViewCellAccessory.Checkmark : UITableViewCellAccessory.None;
			return cell;
		}

		public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
		{
			_question.CurrentAnswer = _question.Answers[(int)indexPath.Row];
			tableView.ReloadData();
			Picked?.Invoke();
		}
	}
}
