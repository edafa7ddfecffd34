using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.DORBENO.Home.Cards
{
    [Register("ShiftInfoCard")]
    public class ShiftInfoCard : UITableViewCell, ICardItem
    {
        public static readonly NSString Key = new NSString("ShiftInfoCard");
        public static readonly UINib Nib;

        [Outlet]
        UILabel lblRemarks { get; set; }

        [Outlet]
        UILabel lblOrga { get; set; }

        static ShiftInfoCard()
        {
            Nib = UINib.FromName("ShiftInfoCard", NSBundle.MainBundle);
        }

        protected ShiftInfoCard(IntPtr handle)
            : base(handle)
        {
        }

        public UIView CardView
        {
            get { return this; }
        }

        public event EventHandler CardItemUpdated
        {
            add { }
            remove { }
        }



                    [System.Runtime.CompilerServices.CompilerGenerated]
            [System.Diagnostics.DebuggerHidden]
            [GeneratedCode("Xamarin.Designer", "3.0.0.0")]
            void ReleaseDesignerOutlets()
            {
            }

    }
}
