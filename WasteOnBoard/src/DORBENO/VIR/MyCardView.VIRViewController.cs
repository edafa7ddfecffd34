/*
 * Shows a vehicle inspection as a vertical scroll form. It holds an optional odometer card, then
 * one SegmentItem per model item, with back and submit buttons in the navigation bar. Answers go
 * straight into the model items as they are given. Submit reports the inspection to the session,
 * turns broken checks and noted damage into vehicle defects, passes the odometer to OnSave and
 * closes. Both close paths raise ClosingVir and pop the controller off its navigation stack.
 */
using System;
using System.Linq;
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
  [Register("VIRFormController")]
  public class VIRViewController : UICardsDetailViewController
  {
    private readonly VirCollection _modelForm;
    private SegmentItem[] _questions;
    private OdoMeter _odoMeterView;
    private UIBarButtonItem _btnBack;
    private UIBarButtonItem _btnSubmit;
    private GenericPictureViewController _pictureViewController;
    private readonly Session _session;
    private readonly bool _useOdoMeter;
    /// <summary>
    /// The start time of the report is when the controller was created, not when the form appeared.
    /// </summary>
    private readonly DateTime _started = DateTime.Now;

    /// <summary>
    /// The form of the inspection's items; with useOdoMeter it asks the odometer reading too.
    /// </summary>
    public VIRViewController(VirCollection model, Session currentSession, bool useOdoMeter = false)
    {
      _modelForm = model;
      _session = currentSession;
      _useOdoMeter = useOdoMeter;
    }

    /// <summary>
    /// Receives the odometer value that was used in the report.
    /// </summary>
    public Action<int> OnSave { get; set; }

    public override void WillAnimateRotation(UIInterfaceOrientation toInterfaceOrientation, double duration)
    {
      base.WillAnimateRotation(toInterfaceOrientation, duration);
    }


    public override void ViewDidLoad()
    {
      // Runs both before and after the base load; the second call sees the bounds as they are
      // after base.ViewDidLoad.
      PositionObjects(true);
      ViewName = "VIR";
      SetCardMargins(10, 10, 10, 10);
      // Uses the lblTitle and myScrollView outlets, so they must already be bound here.
      LoadVIRForm();
      base.ViewDidLoad();
      PositionObjects(true);
      _btnBack = new UIBarButtonItem();
      // The buttons have images and no titles.
      _btnBack.Image = UIImage.FromBundle("../back");
      _btnBack.Clicked += (sender, e) => CloseVIRForm();
      _btnSubmit = new UIBarButtonItem();
      _btnSubmit.Image = UIImage.FromBundle("images/done.png");
      _btnSubmit.Clicked += (sender, e) => SubmitForm();

      this.NavigationItem.LeftBarButtonItem = _btnBack;
      this.NavigationItem.RightBarButtonItem = _btnSubmit;
    }


    /// <summary>
    /// The items take the form's width.
    /// </summary>
    public void UpdateView(bool fromDidLoad)
    {
      // fromDidLoad is not used. _questions is only set by LoadVIRForm, so this needs the form to
      // be loaded first.
      foreach (var question in _questions)
        question.FixLayout(View.Bounds.Size);
    }


    /// <summary>
    /// The inspection is the session's report, with the odometer reading; each check found broken
    /// is a defect of the vehicle (described with the damage noted), reported to the back office.
    /// </summary>
    internal void SubmitForm()
    {
      // An entered reading wins. With no odometer card, or an empty field (null), the session's
      // current odometer is used.
      var odometer = _odoMeterView != null && _odoMeterView.Odometer.HasValue ? _odoMeterView.Odometer.Value : _session.CurrentOdoMeter;
      var items = _modelForm.ToList();
      // Valid damage items are joined as "Type: answer" pairs; two items give "T1: a1; T2: a2".
      // With none valid the result is "", which counts as no damage below.
      var damage = string.Join("; ", items.OfType<DamageItem>().Where(d => d.IsValid()).Select(d => d.Type + ": " + d.Answer));
      // Start time comes from construction and end time is now, both local.
      _session.ReportVIR(items, _started, DateTime.Now, odometer);
      var broken = items.OfType<VirItem>().Where(v => v.Problem == Problem.Broken).ToList();
      foreach (var check in broken)
        _session.VehicleDefects.AddDefectItem(new VehicleDefectItem { Code = new Code(((int)check.Type).ToString(), check.Answer + (damage.Length > 0 ? " - " + damage : "")), TimeUTC = DateTime.UtcNow });
      // Damage with no broken check gives a single defect with a null code id and the damage text
      // alone. With neither, no defect is added.
      if (broken.Count == 0 && damage.Length > 0)
        _session.VehicleDefects.AddDefectItem(new VehicleDefectItem { Code = new Code(null, damage), TimeUTC = DateTime.UtcNow });
      // OnSave runs before the form closes.
      OnSave?.Invoke(odometer);
      CloseVIRForm();
    }

    /// <summary>
    /// Raised on every close, by Back or after Submit.
    /// </summary>
    public event EventHandler ClosingVir;

    private void PositionObjects(bool ignoreLandScapePortrait = false)
    {
      // Every known device type sets the scroll view's top content inset to 15. The iPhone5 branch
      // also sizes the scroll view to the view's full width and its height minus 60. Unknown types
      // change nothing.
      switch (IPhoneInfoHelper.GetDeviceTypeForYouDonotKnow())
      {
        case IPhoneInfoHelper.iPhone_Type.iPhone:
          // Sets the inset through key-value coding on the key path "contentInset.top".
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
      ClosingVir?.Invoke(this, EventArgs.Empty);
      // Only pops when the form is on a navigation stack; otherwise the close only raises the
      // event.
      NavigationController?.PopViewController(true);
    }

    /// <summary>
    /// One item under the other in the scroll view: the odometer (when asked), then the questions.
    /// </summary>
    public void LoadVIRForm()
    {
      lblTitle.Text = "Vehicle inspection";
      // top is the running y position; with an odometer and three 80-high questions, the content
      // height is 40 + 240 = 280.
      nfloat top = 0;
      if (_useOdoMeter)
      {
        // The odometer card asks for the plain reading, not the reading at the end of a tracked
        // run.
        _odoMeterView = OdoMeter.CreateCardContraint(myScrollView, this, false, "VirOdometer");
        // The field starts with the session's current reading.
        _odoMeterView.Odometer = _session.CurrentOdoMeter;
        _odoMeterView.UpdateUiControls();
        _odoMeterView.Frame = new CGRect(0, top, myScrollView.Bounds.Width, 40);
        myScrollView.AddSubview(_odoMeterView);
        top += 40;
      }
      // One item per model entry, all enabled and keeping their Ok/Problem control.
      _questions = _modelForm.Select(item => new SegmentItem(item.Question, item, "SegmentItem", true)).ToArray();
      foreach (var question in _questions)
      {
        // Each item is placed at the scroll view's width with its own height, under the one
        // before.
        question.Frame = new CGRect(0, top, myScrollView.Bounds.Width, question.Frame.Height);
        myScrollView.AddSubview(question);
        top += question.Frame.Height;
      }
      // The content size covers every stacked item, so the whole form can be scrolled.
      myScrollView.ContentSize = new CGSize(myScrollView.Bounds.Width, top);
    }

    [Outlet]
    UILabel lblTitle { get; set; }

    [Outlet]
    UIScrollView myScrollView { get; set; }

    void ReleaseDesignerOutlets()
    {
      // Each bound outlet is disposed and set to null, and the null checks make a second call do
      // nothing.
      if (lblTitle != null)
      {
        lblTitle.Dispose();
        lblTitle = null;
      }
      if (myScrollView == null) return;
      myScrollView.Dispose();
      myScrollView = null;
    }

  }




}
