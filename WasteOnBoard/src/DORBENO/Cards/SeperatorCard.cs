/*
 * Separator cell for card tables, registered with the native runtime as SeperatorCard. Tables
 * reuse it under the shared Key and create it from the nib of the same name in the main bundle.
 * Its height starts at the 12-point default.
 */
using System;
using Foundation;
using System.CodeDom.Compiler;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.DORBENO.Cards
{
  [Register ("SeperatorCard")]
  public class SeperatorCard : UITableViewCell, IUpdatableView
  {
    public const float DefaultCardHeight = 12f;
    public static readonly NSString Key = new NSString("SeperatorCard");
    public static readonly UINib Nib = UINib.FromName("SeperatorCard", NSBundle.MainBundle);

    float _cardHeight = DefaultCardHeight;
    const double Epsilon = 0.01;

    /// <summary>
    /// The handle constructor is the one the native runtime calls when it builds the cell from the
    /// nib.
    /// </summary>
    public SeperatorCard(IntPtr handle)
      : base(handle)
    {
    }

    public UIImage SeperatorImage { get; set; }

    public float CardHeight
    {
      set
      {
      }
    }

    public void UpdateView()
    {
    }


    [Outlet]
    UIImageView imgDivider { get; set; }

    void ReleaseDesignerOutlets()
    {
    }
  }
}
