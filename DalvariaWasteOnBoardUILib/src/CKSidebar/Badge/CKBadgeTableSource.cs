/*
 * Table source for the badge sidebar, with one row per item drawn by a CKBagdeSideBarCell. Tapping
 * a row records the item in SelectedBarItem and raises OnSelectedBarItem with the table view as
 * sender; the sidebar controller handles that event.
 */
using System;
using UIKit;
using CoreGraphics;
using System.Collections.Generic;
using Foundation;

namespace Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge
{
  public class CKBadgeTableSource : UITableViewSource
  {
    private const string CellIdentifier = "badgecell";
    private List<ICKBadgeSidebarItem> _controllers;
    public ICKBadgeSidebarItem SelectedBarItem;

    /// <summary>
    /// Leaves the list null, so Controllers must be set before the table asks for rows, or Count
    /// throws.
    /// </summary>
    public CKBadgeTableSource ()
    {
    }
    
    public CKBadgeTableSource (List<ICKBadgeSidebarItem> items)
    {
      _controllers = items ?? new List<ICKBadgeSidebarItem>();
    }
    
    public List<ICKBadgeSidebarItem> Controllers {
      get { return _controllers; }
      set { _controllers = value; }
    }

    public int Count {
      get { return _controllers.Count; }
    }

    public event EventHandler<ICKBadgeSidebarItem> OnSelectedBarItem;

    public override nint RowsInSection (UITableView tableview, nint section)
    {
      return Count;
    }

    /// <summary>
    /// One badge cell per item: its icons, title and badge text, active when it is the selected item.
    /// </summary>
    public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
    {
      var item = _controllers [(int)indexPath.Row];
      var cell = tableView.DequeueReusableCell (CellIdentifier) as CKBagdeSideBarCell
        ?? new CKBagdeSideBarCell (UITableViewCellStyle.Subtitle, CellIdentifier);
      cell.SelectedImage = item.BarItem?.Selected;
      cell.UnSelectedImage = item.BarItem?.UnSelected;
      cell.TitleLabel.Text = item.Title;
      cell.BadgeString = item.BadgeText;
      // This is a reference comparison, so only the object stored in SelectedBarItem shows active.
      cell.IsActive = item == SelectedBarItem;
      return cell;
    }

    public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
    {
      var badgeBarItem = _controllers [(int)indexPath.Row];
      // Cells read SelectedBarItem only in GetCell, so the active look moves only after the table
      // reloads.
      SelectedBarItem = _controllers [(int)indexPath.Row];
      if (OnSelectedBarItem != null)
        OnSelectedBarItem.Invoke(tableView, badgeBarItem);
    }

    /// <summary>
    /// An index at or beyond Count is ignored. The new text shows only when GetCell runs again for
    /// that row, for example after a reload.
    /// </summary>
    public void UpdateBagde (int index, string text)
    {
      if (_controllers.Count > index) {
        _controllers[index].BadgeText = text;
      }
    }
  }
}
