using System;
using UIKit;

namespace WasteOnBoard.JobDetail
{
    /// <summary>
    /// A cell that can report its own row height.
    /// </summary>
    public interface ISectionCell
    {
        nfloat  GetCellHeight();
        UITableViewCell GetCell();
    }

    public static class SectionCell
    {
        /// <summary>
        /// The row that shows a section: made on first call, holding the section controller's view.
        /// </summary>
        public static UITableViewCell Get(UIViewController section, ref UITableViewCell cell)
        {
            if (cell == null)
            {
                cell = new UITableViewCell(UITableViewCellStyle.Default, null);
                cell.ContentView.AddSubview(section.View);
            }
            return cell;
        }
    }
}
