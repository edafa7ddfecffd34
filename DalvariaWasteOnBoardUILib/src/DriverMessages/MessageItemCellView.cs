/*
 * Table cell that hosts one MessageItemController's view and forwards messages to it.
 */
using System;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace Dalvaria.WasteOnBoard.UILib.DriverMessages
{
  public class MessageItemCellView : UITableViewCell
  {
    public static readonly NSString ReusableId = new NSString ("MessageItemCellViewId");
    
    MessageItemController m_dataView;

    public MessageItemCellView ()
      : base (UITableViewCellStyle.Default, MessageItemCellView.ReusableId)
    {
      SelectionStyle = UITableViewCellSelectionStyle.None;

      m_dataView = new UILib.DriverMessages.MessageItemController();
      // Reading View loads the nib, so the controller already has its outlets when UpdateCell
      // runs.
      AddSubview (m_dataView.View);
    }
    
    /// <summary>
    /// This constructor creates no controller, so CellHeight and UpdateCell throw on cells made
    /// with it.
    /// </summary>
    public MessageItemCellView (NSString identKey) : base (UITableViewCellStyle.Default, identKey)
    {
    }
    
    public override void LayoutSubviews ()
    {
      base.LayoutSubviews ();
    }
    
    public nfloat CellHeight
    {
      // Returns the hosted view's frame height; it is not measured from the message text.
      get { return m_dataView.ContentHeight; }
    }

    public void UpdateCell(DriverMessage newData)
    {
      m_dataView.Message = newData;
    }
  }
}
