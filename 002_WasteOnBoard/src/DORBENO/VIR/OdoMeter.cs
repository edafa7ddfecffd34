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

    private void SetOdometer(object sender, EventArgs e)
    {

    }

   
  }

}
