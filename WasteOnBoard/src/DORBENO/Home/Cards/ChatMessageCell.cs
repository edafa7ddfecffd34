/*
 * Table cell that previews the latest driver message. A static constructor picks the iPhone or
 * iPad nib once. UpdateView then reads the last driver message from the app-wide session and
 * writes either a shortened preview or a placeholder that depends on the connection into its
 * label.
 */
using Foundation;
using UIKit;
using System;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard.DORBENO.Home.Cards
{
	[Register ("ChatMessageCell")]
    public class ChatMessageCell : UITableViewCell, IUpdatableView
    {
        public static readonly NSString Key = new NSString("ChatMessageCell");
        public static readonly UINib Nib;

        /// <summary>
        /// Runs once, before the type is first used, so the device idiom fixes the nib: a phone
        /// loads "iPhone.ChatMessageCell" and any other device loads "iPad.ChatMessageCell".
        /// </summary>
        static ChatMessageCell()
        {
            Nib = UINib.FromName(UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone 
                ? "iPhone.ChatMessageCell" : "iPad.ChatMessageCell", NSBundle.MainBundle);
        }

        public ChatMessageCell(IntPtr handle) : base(handle)
        {
            // With selection style None a tap does not highlight the cell; the home controller
            // handles taps through a gesture recognizer it adds.
            SelectionStyle = UITableViewCellSelectionStyle.None;
        }

        public Session Session { set; private get; }

        [Outlet]
        UIImageView imgMsgSectionIcon { get; set; }
        [Outlet]
        UILabel labLatestMsg { get; set; }
        [Outlet]
        UILabel labMsgSectionTitle { get; set; }

        /// <summary>
        /// Shows the latest driver message cut to 25 characters plus "..."; with no message, the
        /// text depends on the internet connection.
        /// </summary>
        public void UpdateView()
        {
            var noMsgLabelText = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? 
                "Please wait while we download..." : "Enable Wi-Fi or get reception to start chatting...";
            
		    // Reads the app-wide shared session, not the Session property assigned to this cell.
		    var message    = AppDelegateCommon.SharedInstance.Session.DriverMessages.LastDriverMessage;
            // A message of exactly 25 characters is shown whole; 30 characters become the first 25
            // plus "...".
            labLatestMsg.Text = message == null ?  noMsgLabelText:
                              message.Text.Length > 25 ? message.Text.Substring(0, 25) + "..." : message.Text;
        }

        /// <summary>
        /// Each outlet is disposed and then set to null, so a second call finds nothing left to
        /// dispose.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (imgMsgSectionIcon != null)
            {
                imgMsgSectionIcon.Dispose();
                imgMsgSectionIcon = null;
            }

            if (labLatestMsg != null)
            {
                labLatestMsg.Dispose();
                labLatestMsg = null;
            }

            if (labMsgSectionTitle != null)
            {
                labMsgSectionTitle.Dispose();
                labMsgSectionTitle = null;
            }
        }
    }
}
