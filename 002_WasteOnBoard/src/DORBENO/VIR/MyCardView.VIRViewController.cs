using System;
using System.CodeDom.Compiler;
using System.Drawing;
using CoreGraphics;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.VIRForm;
using WasteOnBoard.DORBENO.GenericPictureCell;
using Dalvaria.WasteOnBoard.Util;
using WasteOnBoard.UIViewControllers;

namespace WasteOnBoard.DORBENO.VIR
{
  /// <summary>
  /// Inspection form shown as cards; it is registered as "VIRFormController", which differs from
  /// the class name.
  /// </summary>
  [Register("VIRFormController")]
  public class VIRViewController : UICardsDetailViewController
  {
    private readonly VirCollection _modelForm;
    private SegmentItem[] _questions;
    private OdoMeter _odoMeterView;
    private UIBarButtonItem _btnBack;
    private UIBarButtonItem _btnSubmit;
    private GenericPictureViewController _pictureViewController;
    
    public VIRViewController(VirCollection model, Session currentSession, bool useOdoMeter = false)
    {
    }

    public Action<int> OnSave { get; set; }

    public override void WillAnimateRotation(UIInterfaceOrientation toInterfaceOrientation, double duration)
    {
      base.WillAnimateRotation(toInterfaceOrientation, duration);
    }


    public override void ViewDidLoad()
    {
      // Called both before and after base.ViewDidLoad, so the inset and frame are set both before
      // the cards are built and after the base layout has run.
      PositionObjects(true);
      ViewName = "VIR";
      // Margins are set before the form loads, so the cards added by LoadVIRForm are placed with
      // them.
      SetCardMargins(10, 10, 10, 10);
      LoadVIRForm();
      base.ViewDidLoad();
      PositionObjects(true);
      _btnBack = new UIBarButtonItem();
      // Bar images are loaded by path from the bundle; if a path does not resolve, the button is
      // shown with no image.
      _btnBack.Image = UIImage.FromBundle("..\\back");
      _btnBack.Clicked += (sender, e) => CloseVIRForm();
      _btnSubmit = new UIBarButtonItem();
      _btnSubmit.Image = UIImage.FromBundle("images\\done.png");
      _btnSubmit.Clicked += (sender, e) => SubmitForm();

      this.NavigationItem.LeftBarButtonItem = _btnBack;
      this.NavigationItem.RightBarButtonItem = _btnSubmit;
    }


    public void UpdateView(bool fromDidLoad)
    {
    }


    internal void SubmitForm()
    {
    }

    public event EventHandler ClosingVir;

    private void PositionObjects(bool ignoreLandScapePortrait = false)
    {
      // Every device type gets a top inset of 15; only the iPhone5 case also shrinks the scroll
      // view, to the full width and the view's height minus 60 (a 568-point view gives 508).
      // Unknown types are left unchanged.
      switch (IPhoneInfoHelper.GetDeviceTypeForYouDonotKnow())
      {
        case IPhoneInfoHelper.iPhone_Type.iPhone:
          // The inset is set through key-value coding on "contentInset.top", which changes only
          // the top edge.
          this.myScrollView.SetValueForKeyPath(new NSNumber(15), new NSString("contentInset.top"));

          break;
        case IPhoneInfoHelper.iPhone_Type.iPhone5:
          this.myScrollView.SetValueForKeyPath(new NSNumber(15), new NSString("contentInset.top"));
          this.myScrollView.Frame = new CGRect(0, 0, (float)View.Bounds.Width, (float)View.Bounds.Height - 60);
          break;
        case IPhoneInfoHelper.iPhone_Type.iPhone6:
          this.myScrollView.SetValueForKeyPath(new NSNumber(15), new NSString("contentInset.top"));

          break;
        case IPhoneInfoHelper.iPhone_Type.iPhone6_Plus:
          this.myScrollView.SetValueForKeyPath(new NSNumber(15), new NSString("contentInset.top"));

          break;
        case IPhoneInfoHelper.iPhone_Type.iPodTouch:
          this.myScrollView.SetValueForKeyPath(new NSNumber(15), new NSString("contentInset.top"));

          break;
        case IPhoneInfoHelper.iPhone_Type.iPad:
          this.myScrollView.SetValueForKeyPath(new NSNumber(15), new NSString("contentInset.top"));
          break;
        default:
          break;
      }
    }



    private void CloseVIRForm()
    {
    }

    public void LoadVIRForm()
    {
      
    }

    [Outlet]
    UILabel lblTitle { get; set; }

    [Outlet]
    UIScrollView myScrollView { get; set; }

    void ReleaseDesignerOutlets()
    {
      if (lblTitle != null)
      {
        lblTitle.Dispose();
        lblTitle = null;
      }
      // Each outlet is disposed and then cleared, so calling this a second time does nothing.
      if (myScrollView == null) return;
      myScrollView.Dispose();
      myScrollView = null;
    }

  }




}
