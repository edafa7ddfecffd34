/*
 * Table cell registered with the native runtime as StartBreakCell. Tables reuse it under Key and
 * build it from the nib of that name through the handle constructor.
 */
using System;
using Foundation;
using System.CodeDom.Compiler;
using UIKit;

namespace WasteOnBoard.DORBENO.Home.Cards
{
  [Register ("StartBreakCell")]
  public class StartBreakCell : UITableViewCell
  {
    public static readonly NSString Key = new NSString("StartBreakCell");
    public static readonly UINib Nib = UINib.FromName("StartBreakCell", NSBundle.MainBundle);

    public StartBreakCell(IntPtr handle) : base(handle)
    {
    }

    void ReleaseDesignerOutlets()
    {
    }
  }
}
