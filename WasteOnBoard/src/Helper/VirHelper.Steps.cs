using System;
using System.Linq;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Helper
{
    public static partial class VirHelper
    {
        /// <summary>
        /// The login mode step: the password requirement is set, and the driver and vehicle fields
        /// open for typing (and must be filled) only where the login left them empty.
        /// </summary>
        static void ShowLoginMode(Session session, VehicleDetailsController2 controller, bool passwordRequired, bool vehicleDetailsOnly = true, bool driverMustBeFilled = false, bool vehicleMustBeFilled = false)
        {
            controller.UserMustEnterPassword = passwordRequired;
            controller.NeedDriver = driverMustBeFilled;
            controller.NeedVehicle = vehicleMustBeFilled;
            controller.DriverTxt.Enabled = driverMustBeFilled;
            controller.VehicleTxt.Enabled = vehicleMustBeFilled;
            if (!vehicleDetailsOnly && (driverMustBeFilled || vehicleMustBeFilled))
                controller.ViewMustBeFilled = true;
        }

        /// <summary>
        /// The events since the last inspection: the session's reported vehicle defects.
        /// </summary>
        static void ShowEventDeltaScreen(Session session, Action<UIViewController> show, Action<int> onCompleted)
        {
            var defects = session.VehicleDefects?.DefectItems.Select(d => d.TimeUTC.ToLocalTime() + " " + d.Code?.Description).ToList();
            var alert = UIAlertController.Create("Vehicle events",
                defects == null || defects.Count == 0 ? "No defects reported." : string.Join("\n", defects),
                UIAlertControllerStyle.Alert);
            alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Cancel, null));
            show(alert);
        }

        /// <summary>
        /// The health check: the start (or end) of run checklist; Done hands its odometer to onComplete.
        /// </summary>
        static void ShowHealthCheck(Session session, Action<UIViewController> show, Action<int> onComplete, bool startOfRun)
        {
            var checklist = new LoginChecklistController
            {
                Session = session,
                CheckItemGroups = startOfRun ? session.StartRunChecklist : session.EndRunChecklist,
                Odometer = session.CurrentOdoMeter
            };
            checklist.Done += (s, e) =>
            {
                checklist.DismissViewController(true, null);
                onComplete?.Invoke(checklist.Odometer);
            };
            checklist.Cancelled += (s, e) => checklist.DismissViewController(true, null);
            show(checklist);
        }

        /// <summary>
        /// Shows the keyboard bar of the vehicle screen the notification comes from.
        /// </summary>
        static void KeyBoardUpNotification(NSNotification notification)
        {
            var view = notification.Object as VehicleDetailsController;
            if (view != null)
                view.Keyboard.Hidden = false;
        }
    }
}
