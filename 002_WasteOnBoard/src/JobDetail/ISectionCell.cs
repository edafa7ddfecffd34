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
}
