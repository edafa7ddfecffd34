using System;
using System.CodeDom.Compiler;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.VIRForm;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Util;


namespace WasteOnBoard.DORBENO.VIR
{
  /// <summary>
  /// One question of a vehicle inspection form built from a nib; a question can have a segmented
  /// answer, a text answer, images or an odometer field.
  /// </summary>
  [Register("SegmentItem")]
  public class SegmentItem : UIView, ICardItem
  {
    private readonly bool _hasTextField;
    private readonly bool _hasSegmentObject;

    /// <summary>
    /// Called when the view is recreated from native code or a nib.
    /// </summary>
    public SegmentItem(IntPtr h) : base(h)
    {

      
    }

    /// <summary>
    /// skipSegment defaults to false, so the segmented answer is kept unless the caller asks to
    /// leave it out.
    /// </summary>
    public SegmentItem(string questionString, BaseVir virItem, string nibTemplate, bool enabled, bool skipSegment = false)
    {
     
    }

    protected BaseVir VirItem { get; set; }

    

    public CGRect RealBounds
    {
      set
      {
      }
    }


    /// <summary>
    /// Virtual so subclasses such as OdoMeter can lay themselves out for a new size.
    /// </summary>
    public virtual void FixLayout(CGSize currentSize)
    {
    }

    public event EventHandler CardItemUpdated;
    public UIView CardView
    {
      // The card shows the ViewContainer outlet rather than this view, so the outlet must be
      // connected before CardView is read.
      get { return ViewContainer; }
    }

    #region  
    [Outlet]
    private UIButton btnImage1 { get; set; }

    [Outlet]
    private UIButton btnImage2 { get; set; }

    [Outlet]
    private UIButton btnImage3 { get; set; }

    [Outlet]
    private UIButton btnImage4 { get; set; }

    [Outlet]
    private UIButton btnImage5 { get; set; }

    [Outlet]
    private UIScrollView ImageContainer { get; set; }

    [Outlet]
    protected UITextField odoMeterText { get; set; }

    [Outlet]
    private UISegmentedControl QuestionAnswer { get; set; }

    [Outlet]
    private UITextField QuestionAnswerText { get; set; }

    [Outlet]
    protected UILabel QuestionLabel { get; private set; }

    [Outlet]
    private SegmentItem ViewContainer { get; set; }

    #endregion


    void ReleaseDesignerOutlets()
    {
    }

 
  }
}
