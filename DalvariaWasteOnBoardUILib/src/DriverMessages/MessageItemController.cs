/*
 * Shows one driver message from the MessageItemController nib: its local time and text, plus a
 * delivery status label and colour for outgoing messages. A message set before the view loads is
 * kept and applied in ViewDidLoad; messages set later are applied at once.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace Dalvaria.WasteOnBoard.UILib.DriverMessages
{
  [Register ("MessageItemController")]
  public partial class MessageItemController : UIViewController
  {
    DriverMessage _message;
    
    public MessageItemController () : base("MessageItemController", null)
    {
    }
    
    public override void ViewDidLoad ()
    {
      base.ViewDidLoad ();
      
      UpdateViews();
    }
    
    public override void ViewDidUnload ()
    {
      base.ViewDidUnload ();
      
      ReleaseDesignerOutlets();
    }
    
    public DriverMessage Message
    {
      set
      {
        _message = value;
        if (IsViewLoaded)
          UpdateViews();
      }
    }
    
    private void UpdateViews()
    {
      // With no message, the outlets keep whatever they showed before.
      if (_message == null)
        return;
      
      // The stored time is converted to local time, then formatted with a long date and a medium
      // time.
      string localMessageTime = (new NSDateFormatter { DateStyle = NSDateFormatterStyle.Long, TimeStyle = NSDateFormatterStyle.Medium, FormattingContext = NSFormattingContext.Dynamic }).StringFor((NSDate)_message.Time.ToLocalTime());
      labTime.Text = localMessageTime;

      labText.Text = _message.Text;

      if (_message.Direction == DriverMessageDirection.Incoming)
      {
        // Incoming messages hide the cyan line by making it clear.
        cyanLineView.BackgroundColor = UIColor.Clear;
      }
      else
      {
        // The nib must supply an image here, since Image is read without a check. Template mode
        // lets the white tint colour the image.
        imgDeliveryStatus.Image =   imgDeliveryStatus.Image.ImageWithRenderingMode(UIImageRenderingMode.AlwaysTemplate);
        imgDeliveryStatus.TintColor = UIColor.White;
        // Colours are set only for Delivered and Failed and are not reset for other statuses, so a
        // view given another message keeps its last colour. Statuses not listed leave the label
        // text unchanged.
        switch (_message.Status)
        {
          case DriverMessageStatus.Undelivered:
            labDeliveryStatus.Text = "Pending";
            break;

          case DriverMessageStatus.PendingDelivery:
            labDeliveryStatus.Text = "Sending";
            break;

          case DriverMessageStatus.Delivered:
            labDeliveryStatus.Text = "Waiting";
            viewDeliveryStatus.BackgroundColor = UIColor.FromRGB(123, 123, 123);
            break;

          case DriverMessageStatus.Failed:
            imgDeliveryStatus.Image =   imgDeliveryStatus.Image.ImageWithRenderingMode(UIImageRenderingMode.AlwaysTemplate);
            imgDeliveryStatus.TintColor = UIColor.White;
            labDeliveryStatus.Text = "Failed";
            viewDeliveryStatus.BackgroundColor = UIColor.FromRGB(192, 69, 37);
            break;
        }
      }
    }
    
    public override void ViewDidLayoutSubviews ()
    {
    }
    
    public nfloat ContentHeight
    {
      // Equals the view's current frame height; nothing here measures the text.
      get { return  this.View.Frame.Height; }
    }
    
    [Outlet]
    UILabel labTime { get; set; }
    [Outlet]
    UILabel labText { get; set; }
    [Outlet]
    UILabel labDeliveryStatus { get; set; }
    [Outlet]
    UIActivityIndicatorView actDeliveryStatus { get; set; }
    [Outlet]
    UIImageView imgDeliveryStatus { get; set; }
    
    [Outlet]
    UIView viewDeliveryStatus { get; set; }

    [Outlet]
    UIImageView imgBackground { get; set; }

    [Outlet]
    UIView cyanLineView { get; set; }
    
    private void ReleaseDesignerOutlets ()
    {
    }
    public static readonly UIColor ColorIncomingBackground = UIColor.FromRGB(148, 171, 188);
    public static readonly UIColor ColorOutgoingBackground = UIColor.FromRGB(158, 190, 173);
    public static readonly UIColor ColorUnreadBackground = UIColor.Gray;
  }
}
