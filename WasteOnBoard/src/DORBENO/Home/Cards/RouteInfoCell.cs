/*
 * Table cell that summarises the current route: route number, shift, description, driver, vehicle,
 * and the shift's start date and time. A static constructor selects the phone or default nib once.
 * UpdateView reads everything from the app-wide shared session and falls back to "N/A" for each
 * missing value. As its last step it overrides the route fields when the current activity is a
 * break.
 */
using Foundation;
using UIKit;
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Util;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Device = UIKit.UIDevice;

namespace WasteOnBoard.DORBENO.Home.Cards
{
	[Register ("RouteInfoCell")]
    public class RouteInfoCell : UITableViewCell, IUpdatableView
    {
        public static readonly NSString Key = new NSString("RouteInfoCell");
        public static readonly UINib Nib;
        /// <summary>
        /// Shared placeholder for every label whose source value is missing, null or empty.
        /// </summary>
        static readonly string NotApplicable = "N/A";

        static RouteInfoCell()
        {
            // iPhone loads the phone nib; other devices load the default nib.
            Nib = UINib.FromName(Device.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone ?
                                 "RouteInfoCellPhone" : "RouteInfoCell", NSBundle.MainBundle);
        }

        public RouteInfoCell(IntPtr handle) : base(handle)
        {
           // With selection style None, tapping the card does not highlight it.
           SelectionStyle = UITableViewCellSelectionStyle.None;
        }
        [Outlet]
        UILabel labDescriptionTitle { get; set; }
        [Outlet]
        UILabel labDriverName { get; set; }
        [Outlet]
        UILabel labRegoNum { get; set; }
        [Outlet]
        UILabel labRouteDescription { get; set; }
        [Outlet]
        UILabel labRouteNrTitle { get; set; }
        [Outlet]
        UILabel labRouteNum { get; set; }
        [Outlet]
        UILabel labRunDate { get; set; }
        [Outlet]
        UILabel labRunTime { get; set; }
        [Outlet]
        UILabel labShiftNum { get; set; }

        /// <summary>
        /// UpdateView does not read this property; it takes the session from
        /// AppDelegateCommon.SharedInstance instead.
        /// </summary>
        public Session Session { private set; get; }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
        }

        /// <summary>
        /// Empty route, shift, driver, vehicle, date and time values show "N/A". Does nothing when
        /// there is no session.
        /// </summary>
        public void UpdateView()
        {
            // The session is fetched on every call, so the labels follow whichever session is
            // current; with none, the labels keep whatever text they already had.
            var session = AppDelegateCommon.SharedInstance.Session;
            if (session == null) 
                return;
            
            // Only the first route is shown. A null route list and an empty list both leave route
            // null, so the route number, shift and description all fall back to "N/A".
            var route       = session.Routes == null ? null : session.Routes.FirstOrDefault();
            labRouteNum.Text = route == null || string.IsNullOrEmpty(route.Number)? NotApplicable : route.Number;
            labShiftNum.Text = route == null || string.IsNullOrEmpty(route.ShiftNumber) ? NotApplicable : route.ShiftNumber;
            labRouteDescription.Text = route == null || string.IsNullOrEmpty(route.DisplayName) ? NotApplicable : route.DisplayName;
            
            // The logged-in driver is shown.
            labDriverName.Text  = session.LoginInfo == null || string.IsNullOrEmpty(session.DriverName) ? NotApplicable : session.DriverName;

            // The truck number is used only when login info exists and the model only when a login
            // vehicle exists; otherwise each part is the empty string, which the check below
            // treats as missing.
            var vehicleId = session.LoginInfo == null ? string.Empty : session.TruckNr;
            var modelNumber = session.LoginVehicle == null ? string.Empty : session.LoginVehicle.ModelNumber;

            // Shows "reference|model"; "N/A" appears only when both are empty, so one empty part
            // leaves a bare "|" beside the other.
            labRegoNum.Text = string.IsNullOrEmpty(vehicleId) && string.IsNullOrEmpty(modelNumber) ? NotApplicable : vehicleId + "|" + modelNumber;
            
            // "MMMMM" gives the full month name, e.g. "Monday, 05 March 2018".
            var start               = session.ShiftInfo == null ? null : session.ShiftInfo.StartTime;
            var date                = start == null ? string.Empty : start.Value.ToString("dddd, dd MMMMM yyyy");
            // ToShortTimeString follows the current culture's short time pattern; for example, a
            // 07:30 start shows "at 07:30" under a 24-hour culture.
            var time                = start == null ? string.Empty : start.Value.ToShortTimeString();          
            // Date and time are empty together only when there is no shift start, so both labels
            // then show "N/A".
            labRunDate.Text         = string.IsNullOrEmpty(date) ? NotApplicable : date;
            labRunTime.Text         = string.IsNullOrEmpty(time) ? NotApplicable : "at " + time;

            // A null activity leaves the title null, which the check below treats like an empty
            // one. The match is case-sensitive: "Lunch Break" counts, but "lunch break" does not.
            var lastActivityDesc    = session.CurrentActivity == null ? null : session.CurrentActivity.Title;
            // During a break the activity text replaces the route description and the route number
            // and titles are cleared, so this must run after the fields above are filled.
            if(!string.IsNullOrEmpty(lastActivityDesc) && lastActivityDesc.Contains("Break"))
            {
                labRouteDescription.Text    = lastActivityDesc;
                labRouteNrTitle.Text        = "";
                labRouteNum.Text            = "";
                labDescriptionTitle.Text    = "";
            }
        }

        /// <summary>
        /// Each outlet is disposed and then set to null, so calling this again disposes nothing
        /// twice.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (labDescriptionTitle != null)
            {
                labDescriptionTitle.Dispose();
                labDescriptionTitle = null;
            }

            if (labDriverName != null)
            {
                labDriverName.Dispose();
                labDriverName = null;
            }

            if (labRegoNum != null)
            {
                labRegoNum.Dispose();
                labRegoNum = null;
            }

            if (labRouteDescription != null)
            {
                labRouteDescription.Dispose();
                labRouteDescription = null;
            }

            if (labRouteNrTitle != null)
            {
                labRouteNrTitle.Dispose();
                labRouteNrTitle = null;
            }

            if (labRouteNum != null)
            {
                labRouteNum.Dispose();
                labRouteNum = null;
            }

            if (labRunDate != null)
            {
                labRunDate.Dispose();
                labRunDate = null;
            }

            if (labRunTime != null)
            {
                labRunTime.Dispose();
                labRunTime = null;
            }

            if (labShiftNum != null)
            {
                labShiftNum.Dispose();
                labShiftNum = null;
            }
        }
    }
}
