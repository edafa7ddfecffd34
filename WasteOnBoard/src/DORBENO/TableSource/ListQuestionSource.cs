/*
 * Table view source that keeps the ListQuestion it is constructed with and exposes an
 * OnSelectionChanged event to listeners.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Questionnaire;

namespace WasteOnBoard.DORBENO.TableSource
{
	public class ListQuestionSource: UITableViewSource
	{
		/// <summary>
		/// Reuse identifier for this source's cells.
		/// </summary>
		private const string CellIdentifier = "ListQuestionCell";
		private readonly ListQuestion _question;
		public ListQuestionSource (ListQuestion question) {
			_question = question;
		}

        public event EventHandler OnSelectionChanged;

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
        }
	}
}
