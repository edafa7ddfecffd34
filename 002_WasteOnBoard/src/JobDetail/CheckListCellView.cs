using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace WasteOnBoard.JobDetail
{
	/// <summary>
	/// Displays a checklist item in a task checklist on the Task Checklist view
	/// </summary>
	[Register("CheckListCellView")]
	public class CheckListCellView : UITableViewCell
	{
		/// <summary>
		/// Kept as a field so UpdateView can change its state without looking it up by tag.
		/// </summary>
		private UIButton m_checkboxButton;

        public CheckListCellView(IntPtr handle)
            : base(handle)
        {
        }

        public CheckListCellView()
        {
        }

        public CheckListCellView(NSString id)
        {
        }

        public CheckListItem CheckListItem
        {
            set
            {
            }
        }

        private void UpdateView()
        {
        }

        /// <summary>
        /// Identifier shared by reused cells of this type; it must match the identifier the table
        /// dequeues with.
        /// </summary>
        public static readonly NSString ReusablableID = null;

        /// <summary>
        /// This bulids the view but not the data - that is done in UpdateView and called only when data is set
        /// </summary>
        private void BuildControls()
        {
        }

        /// <summary>
        /// Tag values used to find the checkbox, sequence and title subviews again when a reused
        /// cell is filled with new data.
        /// </summary>
        private enum ViewTags
        {
            CheckBox = 1,
            Sequence = 2,
            Title = 3,
        }
    }
}
