/*
 * Table source for the plain sidebar, with one CKSideBarCell per item, reused by
 * CKSideBarCell.CellIdentifier. Tapping a row stores the item in SelectedBarItem and raises
 * OnSelectedBarItem with the table view as sender.
 */
using System;
using UIKit;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.UILib.CKSidebar
{
  public class CKTableSource : UITableViewSource
  {
    private List<ICKSidebarItem> _controllers;
    public ICKSidebarItem SelectedBarItem;

    /// <summary>
    /// Leaves the list null, so Controllers must be set before the table asks for rows.
    /// </summary>
    public CKTableSource ()
    {
    }
    
    public CKTableSource (List<ICKSidebarItem> items)
    {
      _controllers = items ?? new List<ICKSidebarItem>();
    }
    
    /// <summary>
    /// Write-only. The list is kept by reference, not copied.
    /// </summary>
    public List<ICKSidebarItem> Controllers {
      set { _controllers = value; }
    }
    
    public event EventHandler<ICKSidebarItem> OnSelectedBarItem;

    public override nint RowsInSection (UITableView tableview, nint section)
    {
      return _controllers.Count;
    }

    /// <summary>
    /// One sidebar cell per item: its icons and title, active when it is the selected item.
    /// </summary>
    public override UITableViewCell GetCell (UITableView tableView, Foundation.NSIndexPath indexPath)
    {
      var item = _controllers [(int)indexPath.Row];
      var cell = tableView.DequeueReusableCell (CKSideBarCell.CellIdentifier) as CKSideBarCell
        ?? new CKSideBarCell (UITableViewCellStyle.Default, CKSideBarCell.CellIdentifier);
      cell.SelectedImage = item.BarItem?.Selected;
      cell.UnSelectedImage = item.BarItem?.UnSelected;
      cell.TitleLabel.Text = item.Title;
      // This is a reference comparison, so only the stored selected object draws active. The
      // active look changes only when a reload calls GetCell again.
      cell.IsActive = item == SelectedBarItem;
      return cell;
    }

    // optional override
    public override void RowSelected (UITableView tableView, Foundation.NSIndexPath indexPath)
    {
      var barItem = _controllers [(int)indexPath.Row];
      SelectedBarItem = _controllers [(int)indexPath.Row];
      if (OnSelectedBarItem != null)
        OnSelectedBarItem.Invoke (tableView, barItem);
    }
  }
}
