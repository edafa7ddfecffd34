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

        private CheckListItem m_item;

        public CheckListCellView(IntPtr handle)
            : base(handle)
        {
            BuildControls();
        }

        public CheckListCellView()
        {
            BuildControls();
        }

        public CheckListCellView(NSString id)
            : base(UITableViewCellStyle.Default, id)
        {
            BuildControls();
        }

        public CheckListItem CheckListItem
        {
            set
            {
                m_item = value;
                UpdateView();
            }
        }

        /// <summary>
        /// The box shows whether the item is done; the sequence is the item's place in the list.
        /// </summary>
        private void UpdateView()
        {
            if (m_item == null)
                return;
            m_checkboxButton.Selected = m_item.IsCompleted;
            m_checkboxButton.SetTitle(m_item.IsCompleted ? "[x]" : "[ ]", UIControlState.Normal);
            ((UILabel)ContentView.ViewWithTag((int)ViewTags.Sequence)).Text = (m_item.Index + 1).ToString();
            ((UILabel)ContentView.ViewWithTag((int)ViewTags.Title)).Text = m_item.Title;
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
            m_checkboxButton = new UIButton(new CoreGraphics.CGRect(5, 7, 30, 30)) { Tag = (int)ViewTags.CheckBox };
            // A tap marks the item done or not done again.
            m_checkboxButton.TouchUpInside += (sender, e) =>
            {
                if (m_item == null)
                    return;
                m_item.IsCompleted = !m_item.IsCompleted;
                m_item.IsModified = true;
                UpdateView();
            };
            ContentView.AddSubview(m_checkboxButton);
            ContentView.AddSubview(new UILabel(new CoreGraphics.CGRect(40, 7, 30, 30)) { Tag = (int)ViewTags.Sequence });
            ContentView.AddSubview(new UILabel(new CoreGraphics.CGRect(75, 7, 240, 30)) { Tag = (int)ViewTags.Title });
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
