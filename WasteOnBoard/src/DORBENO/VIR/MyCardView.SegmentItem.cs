/*
 * Builds one inspection item as a view 80 points high. It shows a label with the question and one
 * control chosen by the item's kind: an Ok/Problem segment for a check, a text field for a damage
 * item, a Photo button for a camera item. Each control writes the answer back into the model item
 * as soon as it changes. The form controller stacks these items and stretches them to its width
 * through FixLayout.
 */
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
  [Register("SegmentItem")]
  public class SegmentItem : UIView, ICardItem
  {
    private readonly bool _hasTextField;
    private readonly bool _hasSegmentObject;

    public SegmentItem(IntPtr handle) : base(handle)
    {

      
    }

    /// <summary>
    /// skipSegment defaults to false, so the segmented answer is kept unless the caller asks to
    /// leave it out.
    /// </summary>
    /// <summary>
    /// A check (VirItem) is answered Ok or Problem, a damage item with a text, a camera item with
    /// its photos; the answer goes to the item as it is given. The controls take the item's name
    /// (e.g. the check's VIR type) as their identifier.
    /// </summary>
    public SegmentItem(string questionString, BaseVir virItem, string nibTemplate, bool enabled, bool skipSegment = false)
    {
      VirItem = virItem;
      // CardView returns ViewContainer, so here the card host gets this view itself. With the
      // handle constructor it is only set if the outlet is bound.
      ViewContainer = this;
      // A fixed 320 by 80 frame: the form stacks items by this height, and FixLayout later
      // replaces only the width.
      Frame = new CGRect(0, 0, 320, 80);
      QuestionLabel = new UILabel(new CGRect(10, 5, 300, 30)) { Text = questionString };
      AddSubview(QuestionLabel);
      var check = virItem as VirItem;
      var damage = virItem as DamageItem;
      // skipSegment only matters for checks; damage and camera items ignore it.
      _hasSegmentObject = check != null && !skipSegment;
      _hasTextField = damage != null;
      if (_hasSegmentObject)
      {
        QuestionAnswer = new UISegmentedControl(new CGRect(10, 40, 300, 30)) { AccessibilityIdentifier = check.Type.ToString(), Enabled = enabled };
        QuestionAnswer.InsertSegment("Ok", 0, false);
        QuestionAnswer.InsertSegment("Problem", 1, false);
        // Only Broken shows as Problem (segment 1); any other state shows as Ok (segment 0).
        QuestionAnswer.SelectedSegment = check.Problem == Problem.Broken ? 1 : 0;
        // The choice is written back at once: segment 1 sets Broken and segment 0 sets Works. A
        // check first shown as Ok keeps its old state until the user picks.
        QuestionAnswer.ValueChanged += (s, e) => check.Problem = QuestionAnswer.SelectedSegment == 1 ? Problem.Broken : Problem.Works;
        AddSubview(QuestionAnswer);
      }
      if (_hasTextField)
      {
        // The field starts with the item's current answer, and every edit passes the whole text to
        // UpdateAnswer.
        QuestionAnswerText = new UITextField(new CGRect(10, 40, 300, 30)) { Placeholder = questionString, Text = damage.Answer, Enabled = enabled };
        QuestionAnswerText.EditingChanged += (s, e) => damage.UpdateAnswer(QuestionAnswerText.Text);
        AddSubview(QuestionAnswerText);
      }
      var camera = virItem as CameraVir;
      if (camera != null)
      {
        // A scroll view holding a single "Photo" button, 60 points wide.
        ImageContainer = new UIScrollView(new CGRect(10, 40, 300, 30));
        btnImage1 = new UIButton(new CGRect(0, 0, 60, 30)) { Enabled = enabled };
        btnImage1.SetTitle("Photo", UIControlState.Normal);
        ImageContainer.AddSubview(btnImage1);
        AddSubview(ImageContainer);
      }
    }

    /// <summary>
    /// The model item the controls write their answers into.
    /// </summary>
    protected BaseVir VirItem { get; set; }

    

    public CGRect RealBounds
    {
      set
      {
        // Only the size of the bounds is used, and FixLayout keeps just its width.
        FixLayout(value.Size);
      }
    }


    public virtual void FixLayout(CGSize currentSize)
    {
      // Origin and height stay the same and only the width changes; a 320-wide item set to a
      // 375-point size becomes 375 wide.
      Frame = new CGRect(Frame.X, Frame.Y, currentSize.Width, Frame.Height);
    }

    public event EventHandler CardItemUpdated;
    public UIView CardView
    {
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

    /// <summary>
    /// Protected so the OdoMeter subclass can create and set its own reading field.
    /// </summary>
    [Outlet]
    protected UITextField odoMeterText { get; set; }

    [Outlet]
    private UISegmentedControl QuestionAnswer { get; set; }

    [Outlet]
    private UITextField QuestionAnswerText { get; set; }

    [Outlet]
    protected UILabel QuestionLabel { get; private set; }

    /// <summary>
    /// The view CardView hands to the card host.
    /// </summary>
    [Outlet]
    private SegmentItem ViewContainer { get; set; }

    #endregion


    void ReleaseDesignerOutlets()
    {
    }

 
  }
}
