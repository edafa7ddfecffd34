using System;
using Dalvaria.WasteOnBoard.Model.VIRForm;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using UIKit;
using Foundation;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.DORBENO.VIR
{
  /// <summary>
  /// Inspection item for the odometer reading, built on SegmentItem.
  /// </summary>
  public class OdoMeter : SegmentItem
  {
    public OdoMeter(IntPtr handle) : base(handle)
    {
    }

    /// <summary>
    /// The reading as an integer; only this class can set it.
    /// </summary>
    public int ValueOdoTextField { get; private set; }

    /// <summary>
    /// The reading entered, or null while none is.
    /// </summary>
    public int? Odometer { get; set; }

    public event EventHandler ValueChanged;

    /// <summary>
    /// An odometer card as wide as the scroll view it is shown in; with the full tracker the
    /// reading asked is the end of the tracked run. Return ends the owner's editing.
    /// </summary>
    public static OdoMeter CreateCardContraint(UIScrollView scrollView, UIViewController owner, bool fullTracker, string name)
    {
      var odoMeter = new OdoMeter(IntPtr.Zero) { AccessibilityIdentifier = name, TranslatesAutoresizingMaskIntoConstraints = false };
      odoMeter.odoMeterText = new UITextField
      {
        KeyboardType = UIKeyboardType.NumberPad,
        Placeholder = TextConstants.GetText(fullTracker ? "Odometer at the end of the run" : "Odometer"),
        ShouldReturn = field => owner.View.EndEditing(true)
      };
      odoMeter.odoMeterText.EditingChanged += odoMeter.SetOdometer;
      odoMeter.AddSubview(odoMeter.odoMeterText);
      NSLayoutConstraint.Create(odoMeter, NSLayoutAttribute.Width, NSLayoutRelation.Equal, scrollView, NSLayoutAttribute.Width, 1, 0).Active = true;
      return odoMeter;
    }

    /// <summary>
    /// Shows the reading in the field.
    /// </summary>
    public void UpdateUiControls()
    {
      odoMeterText.Text = Odometer?.ToString() ?? string.Empty;
    }

    private void SetOdometer(object sender, EventArgs e)
    {
      int value;
      Odometer = int.TryParse(odoMeterText.Text, out value) ? value : (int?)null;
      ValueOdoTextField = Odometer ?? 0;
      ValueChanged?.Invoke(this, EventArgs.Empty);
    }

   
  }

}
