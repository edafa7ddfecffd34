using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.RouteDetail
{
    [Register("RouteInfoCardForLines")]
    public class RouteInfoCardForLines : UITableViewCell, ICardItem
    {
        public static readonly NSString Key = new NSString("RouteInfoCardForLines");
        public static readonly UINib Nib;

        static RouteInfoCardForLines()
        {
            Nib = UINib.FromName("RouteInfoCardForLines", NSBundle.MainBundle);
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
            if(_route.Number == "")
            {
                lblRouteNr.Text = _session.TruckNr;
            }
            else
            {
                lblRouteNr.Text = _route.Number;
            }
            lblDescription.Text = _route.DisplayName;
        }
        protected RouteInfoCardForLines(IntPtr handle)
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

        [Outlet]
        UITableView tvInfoLines { get; set; }

                    [System.Runtime.CompilerServices.CompilerGenerated]
            [System.Diagnostics.DebuggerHidden]
            [GeneratedCode("Xamarin.Designer", "3.0.0.0")]
            void ReleaseDesignerOutlets()
            {
            }

    }
}
