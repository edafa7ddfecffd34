/*
 * A table cell that shows one route's number beside a switch for selecting it. The owner sets
 * Route, then attaches a callback through OnRouteChanged and reads RouteSelected to learn the
 * switch state.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;

namespace WasteOnBoard.DORBENO.Container
{
    [Register("ContainerExchangeRouteCell")]
    public class ContainerExchangeRouteCell : UITableViewCell
    {
        public static readonly NSString Key = new NSString("ContainerExchangeRouteCell");
        public static readonly UINib Nib;

        static ContainerExchangeRouteCell()
        {
            Nib = UINib.FromName("ContainerExchangeRouteCell", NSBundle.MainBundle);
        }

        protected ContainerExchangeRouteCell(IntPtr handle)
            : base(handle)
        {
        }

        Route _route;
       /// <summary>
       /// The setter writes the label at once, so the outlets must already be loaded. A null value
       /// throws on value.Number.
       /// </summary>
       public Route Route
        {
            get
            {
                return _route;
            }
            set
            {
                _route = value;
                lblRoute.Text = value.Number;
            }
        }

        /// <summary>
        /// Each assignment adds another ValueChanged handler rather than replacing the last one.
        /// The handler reads Route when the switch toggles, so it passes the current route, not the
        /// one set at assignment.
        /// </summary>
        public Action<Route> OnRouteChanged
        {
            set
            {
                swRouteSelect.ValueChanged += (s, e) => value(Route);
            }
        }

        public bool RouteSelected
        {
            get
            {
                return swRouteSelect.On;
            }
        }


	[Outlet]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Designer", "3.0.0.0")]
	UILabel lblRoute { get; set; }

	[Outlet]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Designer", "3.0.0.0")]
	UISwitch swRouteSelect { get; set; }

	
                    [global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Designer", "3.0.0.0")]
		void ReleaseDesignerOutlets ()
		{
		}
	}
}
