using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.RouteDetail
{
    [Register("RouteInfoCard")]
    public class RouteInfoCard : UITableViewCell, ICardItem
    {

        public static readonly NSString Key = new NSString("RouteInfoCard");
        public static readonly UINib Nib;

        static RouteInfoCard()
        {
            Nib = UINib.FromName("RouteInfoCard", NSBundle.MainBundle);
        }

        private Route _route;
        public Route Route
        {
            set { _route = value; }
        }
        private Session _session;
        public Session Session
        {
            set
            {
                _session = value;
            }
        }

        public void UpdateView()
        {
            if (_route.Number == "")
            {
                lblRouteNr.Text = _session.TruckNr;
            }
            else
            {
                lblRouteNr.Text = _route.Number;
            }
            lblDescription.Text = _route.DisplayName;
        }
        protected RouteInfoCard(IntPtr handle)
            : base(handle)
        {
        }

        public event EventHandler CardItemUpdated
        {
            add { }
            remove { }
        }

        public UIView CardView { get { return this; } }

        [Outlet]
        UILabel lblDescription { get; set; }

        [Outlet]
        UILabel lblRouteNr { get; set; }

                    [System.Runtime.CompilerServices.CompilerGenerated]
            [System.Diagnostics.DebuggerHidden]
            [GeneratedCode("Xamarin.Designer", "3.0.0.0")]
            void ReleaseDesignerOutlets()
            {
            }
    }


}
