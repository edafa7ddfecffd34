/*
 * Runs the vehicle inspection shown at log-on. ShowVir clears the ignition flag when the settings
 * ask for a reset between logins and hands over to ShowEnhancedVir. That method sets the app
 * state, logs the active vehicle for the login mode and builds a full-screen Popup with a
 * VehicleDetailsController2 prefilled from the session. A LoginChecklistController can be swapped
 * into the same popup; a completed checklist is stored on the session and continues through a
 * questionnaire or the compliance popup to doneAction, which calls onCompleted with 1. Vehicles
 * whose transport class is on the skip list go straight to doneAction, and ShowBasicVIR builds a
 * similar flow that returns to Home and continues to the health check.
 */
using System;
using CoreGraphics;
using CoreLocation;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.DataAccess;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.DORBENO.Login;

namespace WasteOnBoard.Helper
{
    public static partial class VirHelper
    {
        /// <summary>
        /// True while the device's location services are on; read at each access.
        /// </summary>
        static bool AllowTracking => CLLocationManager.LocationServicesEnabled;
        /// <summary>
        /// Runs the full flow with no back or close action and without resetting the VIR.
        /// </summary>
        public static void ShowVir(Dalvaria.WasteOnBoard.Model.Session session, Action<UIViewController> show, Action<int> onComplete)
        {
            ShowVir(session, show, onComplete, null, null);
        }

        public static void ShowVir(Dalvaria.WasteOnBoard.Model.Session session, Action<UIViewController> show, Action<int> onComplete, Action backPressed, Action close, bool resetVir = false)
        {
            var preferences = Settings.Instance;

            // The ignition flag is cleared before every inspection when the reset setting is on.
            if (preferences.ResetBetweenLogins)
            {
                Settings.Instance.IsIgnitionPressed = false;
            }

            // This is our new Enhanced Version
            ShowEnhancedVir(session, onComplete, backPressed, show, close, resetVir);
        }

        /// <summary>
        /// Shows the enhanced VIR.
        /// </summary>
        /// <param name="session">Session.</param>
        /// <param name="onCompleted">On completed.</param>
        /// <param name="backPressed">Back pressed.</param>
        /// <param name="show">Show.</param>
        /// <param name="close">Close.</param>
        private static void ShowEnhancedVir(Dalvaria.WasteOnBoard.Model.Session session, Action<int> onCompleted, Action backPressed, Action<UIViewController> show, Action close, bool resetVir)
        {
            // The session is in the vehicle state for the whole inspection.
            session.AppState = AppState.Vehicle;

            // Each login mode logs the active vehicle once, and only when a vehicle is known;
            // Schedule and Asap also pass the schedule.
            if (session.LoginMode == LoginMode.Schedule && session.LoginVehicle != null)
            {
                ReportService.LogIsActiveVehicle("Schedule", session.LoginVehicle, session.LoginDriver, session.LoginSchedule);
            }
            if (session.LoginMode == LoginMode.Pin && session.LoginVehicle != null)
            {
                ReportService.LogIsActiveVehicle("Pin", session.LoginVehicle, session.LoginDriver);
            }
            if (session.LoginMode == LoginMode.Bintuff && session.LoginVehicle != null)
            {
                ReportService.LogIsActiveVehicle("Bintuff", session.LoginVehicle, session.LoginDriver);
            }
            if (session.LoginMode == LoginMode.Rfid && session.LoginVehicle != null)
            {
                ReportService.LogIsActiveVehicle("Rfid", session.LoginVehicle, session.LoginDriver);
            }
            if (session.LoginMode == LoginMode.Asap && session.LoginVehicle != null)
            {
                ReportService.LogIsActiveVehicle("Asap", session.LoginVehicle, session.LoginDriver, session.LoginSchedule);
            }

            #region controller controlling
            // onCompleted may be null; otherwise it always receives 1.
            var doneAction = new Action(() =>
            {
                if (onCompleted != null)
                    onCompleted(1);
            });

            var vehiclePopup = new Popup();
            vehiclePopup.ModalPresentationStyle = UIModalPresentationStyle.FullScreen;

            // The three actions are, in order: what closing does (fade and hide the popup, then
            // the caller's close), what finishing does, and what opens the event delta screen.
            var vehicleDetailController = new VehicleDetailsController2(() =>
            {
                vehiclePopup.FadeOut();
                vehiclePopup.Hide();
                if (close != null)
                    close();
            }, doneAction, delegate
            {
                ShowEventDeltaScreen(session, show, onCompleted);
            })
            {
                Session = session,
                Popup = vehiclePopup,
                ModalPresentationStyle = UIModalPresentationStyle.FullScreen,
                ModalTransitionStyle = UIModalTransitionStyle.FlipHorizontal
            };

            // These values are set again further down from the stored vehicle when one exists, so
            // for a known vehicle the later assignment wins unless the log-on's readings are used.
            if (!resetVir)
            {
                // Without a login vehicle, the ?. chain leaves both labels with null text.
                vehicleDetailController.KmReadingLabel.Text = session.LoginVehicle?.Kilometreage.ToString();
                vehicleDetailController.HourMeterReadingLabel.Text = session.LoginVehicle?.HourReading.ToString();
            }
            else if (session.LoginInfo?.Odometer != null)
            {
                // With resetVir on but no odometer in the login info, neither branch sets the
                // labels, and the stored readings below fill them.
                vehicleDetailController.KmReadingLabel.Text = session.LoginInfo.Odometer;
                vehicleDetailController.HourMeterReadingLabel.Text = session.LoginInfo.HourMeter;
            }

            // Without a schedule, the checklist starts from 0 hours and an odometer of 0.
            var checklist = new LoginChecklistController()
            {
                Session = session,
                Popup = vehiclePopup,
                ModalPresentationStyle = UIModalPresentationStyle.FullScreen,
                PreviouslyUsedHours = session.LoginSchedule?.HourMeter ?? 0,
                Odometer = session.LoginSchedule?.OdoMeter ?? 0
            };

            // Every edit writes both readings back into the session's vehicle. A parse failure is
            // swallowed after whatever parsed first was saved, so km "12500" with hours "-" sets
            // Kilometreage to 12500 and leaves HourReading as it was.
            vehicleDetailController.TextChanged += delegate (object s, EventArgs e)
            {
                var veh = session.LoginVehicle;
                if (veh != null)
                {
                    try
                    {
                        veh.Kilometreage = int.Parse(vehicleDetailController.KmReadingLabel.Text);
                        veh.HourReading = int.Parse(vehicleDetailController.HourMeterReadingLabel.Text);
                    }
                    catch
                    {
                    }
                }
            };

            // The checklist replaces the vehicle details inside the same popup, and cancelling
            // swaps them back.
            vehicleDetailController.ShowCheckList += delegate (object s, EventArgs e)
            {
                vehiclePopup.View = checklist.View;
            };

            checklist.Cancelled += delegate (object s, System.EventArgs e)
            {
                vehiclePopup.View = vehicleDetailController.View;
            };

            checklist.Done += delegate (object s, EventArgs e)
            {
                // The checklist is stored on the session before it is checked, so an incomplete
                // one is kept too.
                bool allQuestionsAnswered = true;
                session.LoginChecklist = checklist.CheckItemGroups;

                foreach (var bucket in session.LoginChecklist)
                {
                    // Groups with no items never block. With groups of (3 items, 0 unchecked), (0
                    // items) and (2 items, 1 unchecked), only the third makes the check fail.
                    if (bucket.Items.Count > 0 && bucket.UncheckedCount > 0)
                        allQuestionsAnswered = false;
                }

                if (allQuestionsAnswered == false)
                {
                    var alertController = UIAlertController.Create(" Incomplete Checklist", "The checklist has not been completed, please finish the whole checklist and then submit.", UIAlertControllerStyle.Alert);
                    var ok = UIAlertAction.Create("OK", UIAlertActionStyle.Cancel, null);
                    alertController.AddAction(ok);
                    // The alert goes through show, and the popup stays on the checklist.
                    show(alertController);
                    return;
                }

                // active
                session.LoginChecklistStatus = 1;
                // The popup returns to the vehicle details before the next step is added to it.
                vehiclePopup.View = vehicleDetailController.View;
                vehiclePopup.RemoveInformLeft();

                // The questionnaire step runs only when questionnaires are allowed and the
                // checklist did not already capture the responses; otherwise the compliance popup
                // leads to doneAction.
                if (ReportService.AllowQuestinnaire && !checklist.CaptureQuestionResponsesOnChecklist)
                {
                    var popupSubmitController = new PopupSubmitController
                    {
                        OnCompleted = () =>
                        {
                            // doneAction is passed on, so the questionnaire also ends in
                            // onCompleted(1).
                            QuestionnaireService.CheckIfQuestionnaireExistsAndProceed(checklist.CheckItemGroups, isChecklist: false, backPressed: backPressed, close: close, show: show, doneAction: doneAction);
                        }
                    };

                    vehiclePopup.Add(show, popupSubmitController.View);
                    vehiclePopup.Animate();
                }
                else
                {
                    ComplianceService.ShowPopupMsgForCompliantVehicle(vehiclePopup, checklist.CheckItemGroups, show, doneAction);
                }
            };

            vehicleDetailController.Driver = session.LoginDriver;
            // Get Kilometers & HRs Reading from local saved reading
            if (session.LoginVehicle != null)
            {
                // This overwrites the readings set above unless resetVir is on and the login info
                // has an odometer. A stored reading of 0 or less shows as "-"; for example,
                // Kilometreage 0 gives "-".
                if (!resetVir || session.LoginInfo?.Odometer == null)
                {
                    vehicleDetailController.KmReadingLabel.Text = session.LoginVehicle.Kilometreage.ToString();
                    vehicleDetailController.HourMeterReadingLabel.Text = session.LoginVehicle.HourReading.ToString();
                    if (session.LoginVehicle.Kilometreage <= 0)
                    {
                        vehicleDetailController.KmReadingLabel.Text = "-";
                    }
                    if (session.LoginVehicle.HourReading <= 0)
                    {
                        vehicleDetailController.HourMeterReadingLabel.Text = "-";
                    }
                }
            }
            else
            {
                // Without a vehicle, the details must be filled in by hand.
                vehicleDetailController.ViewMustBeFilled = true;
            }

            // With HideDriver set, the driver is never asked for.
            vehicleDetailController.NeedDriver =
                !Settings.Instance.HideDriver && session.LoginDriver == null;
            vehicleDetailController.NeedVehicle = session.LoginVehicle == null;
            var driverMustBeFilled = false;
            var vehicleMustBeFilled = false;

            // Both flags end up equal to NeedDriver and NeedVehicle, and they are passed to
            // ShowLoginMode when resetVir is off.
            if (vehicleDetailController.NeedDriver || vehicleDetailController.NeedVehicle)
            {
                driverMustBeFilled = vehicleDetailController.NeedDriver;
                vehicleMustBeFilled = vehicleDetailController.NeedVehicle;
            }
            // Get Driver from local saved reading
            if (session.LoginDriver == null)
            {
                // Both branches run DriverBtnClick and show the session's driver name; only a
                // known driver is also set on Driver.
                vehicleDetailController.DriverBtnClick(vehicleDetailController, new EventArgs());
                vehicleDetailController.DriverTxt.Text = session.DriverName;
            }
            else
            {
                vehicleDetailController.DriverBtnClick(vehicleDetailController, new EventArgs());

                vehicleDetailController.DriverTxt.Text = session.DriverName;
                vehicleDetailController.Driver = session.LoginDriver;
            }

            // A PIN log-on leaves the vehicle fields alone. Otherwise the vehicle's truck number
            // is shown, or the schedule's registration when there is no vehicle.
            if (session.LoginMode != LoginMode.Pin)
            {
                if (session.LoginVehicle != null)
                {
                    vehicleDetailController.VehicleTxt.Text = session.LoginVehicle.TruckNo;
                }
                else if (session.LoginSchedule != null)
                {
                    vehicleDetailController.VehicleTxt.Text = session.LoginSchedule.Registration;
                }

                // The transport class code is empty when the vehicle or its class is missing.
                vehicleDetailController.TransportClassCodeLbl.Text = session.LoginVehicle != null && session.LoginVehicle.TransportClass != null
                    ? session.LoginVehicle.TransportClass.Id
                    : "";
                vehicleDetailController.Vehicle = session.LoginVehicle;
            }
            // Both fields are read-only here, having been filled from the session.
            vehicleDetailController.VehicleTxt.Enabled = false;
            vehicleDetailController.DriverTxt.Enabled = false;
            #endregion controller controlling

            // The popup is shown before its content view is set and before the skip check, so for
            // a skipped vehicle the popup has already been presented when doneAction runs.
            show(vehiclePopup);
            vehiclePopup.ShowView(vehicleDetailController.View);
            // These observers are registered again on each call.
            NSNotificationCenter.DefaultCenter.AddObserver(UIKeyboard.DidShowNotification, KeyBoardUpNotification);
            UIKeyboard.Notifications.ObserveWillHide(KeyBoardDownNotification);

            if (!resetVir && session.LoginVehicle?.TransportClass?.Id != null && Settings.Instance.SafetyCheckSkippedForTransportClasses != null)
            {
                foreach (string SkippedForTransportClass in Settings.Instance.SafetyCheckSkippedForTransportClasses)
                {
                    // Ids are compared as integers, so "07" matches "7"; a non-numeric id or list
                    // entry makes Convert.ToInt32 throw FormatException. The skip check does not
                    // run when resetVir is set.
                    if (Convert.ToInt32(session.LoginVehicle.TransportClass.Id) == Convert.ToInt32(SkippedForTransportClass))
                    {
                        doneAction();
                        return;
                    }
                }
            }

            // With resetVir, only the password flag is passed; otherwise vehicleDetailsOnly is
            // false and the two fill flags go along.
            if (resetVir)
            {
                ShowLoginMode(session, vehicleDetailController, passwordRequired: vehicleDetailController.UserMustEnterPassword);
            }
            else
            {
                ShowLoginMode(session, vehicleDetailController, passwordRequired: vehicleDetailController.UserMustEnterPassword, vehicleDetailsOnly: false, driverMustBeFilled, vehicleMustBeFilled);
            }
        }

        /// <summary>
        /// Hides the keyboard view when the sender is an NSObject array whose first item is a
        /// VehicleDetailsController; any other sender is ignored.
        /// </summary>
        static void KeyBoardDownNotification(object s, EventArgs e)
        {
            var view = (s as NSObject[])?[0] as VehicleDetailsController;
            if (view != null)
                view.Keyboard.Hidden = true;
        }


        /// <summary>
        /// A variant of the flow above with no login-mode logging and no questionnaire. Finishing
        /// sets the app state to Home, stamps the schedule's start time and saves the session, then
        /// goes on to the health check.
        /// </summary>
        private static void ShowBasicVIR(Dalvaria.WasteOnBoard.Model.Session session, Action<UIViewController> show, Action<int> onComplete)
        {
            session.AppState = AppState.Vehicle;

            var vehiclePopup = new Popup();
            vehiclePopup.ModalPresentationStyle = UIModalPresentationStyle.FullScreen;

            var doneAction = new Action(delegate
            {
                session.AppState = AppState.Home;
                if (session.LoginSchedule != null)
                {
                    // The start time is recorded, and the session saved, only when there is a
                    // schedule.
                    session.LoginSchedule.StartTime = DateTime.Now;
                    session.SaveSession();
                }
                ShowHealthCheck(session, show, onComplete, true);
            });

            var vehicleDetailController = new VehicleDetailsController2(() =>
            {
                vehiclePopup.FadeOut();
                vehiclePopup.Hide();
            }, doneAction, delegate
            {
                ShowEventDeltaScreen(session, show, onComplete);
            })
            {
                Session = session,
                Popup = vehiclePopup,
                ModalPresentationStyle = UIModalPresentationStyle.FullScreen,
                ModalTransitionStyle = UIModalTransitionStyle.FlipHorizontal
            };

            // Without a login vehicle, both labels get null text.
            vehicleDetailController.KmReadingLabel.Text = session.LoginVehicle?.Kilometreage.ToString();
            vehicleDetailController.HourMeterReadingLabel.Text = session.LoginVehicle?.HourReading.ToString();

            var checklist = new LoginChecklistController()
            {
                Session = session,
                Popup = vehiclePopup,
                ModalPresentationStyle = UIModalPresentationStyle.FullScreen,
                PreviouslyUsedHours = session.LoginSchedule?.HourMeter ?? 0,
                Odometer = session.LoginSchedule?.OdoMeter ?? 0
            };

            vehicleDetailController.TextChanged += delegate (object s, EventArgs e)
            {
                var veh = session.LoginVehicle;
                if (veh != null)
                {
                    try
                    {
                        veh.Kilometreage = int.Parse(vehicleDetailController.KmReadingLabel.Text);
                        veh.HourReading = int.Parse(vehicleDetailController.HourMeterReadingLabel.Text);
                    }
                    catch
                    {
                    }
                }
            };

            vehicleDetailController.ShowCheckList += delegate (object s, EventArgs e)
            {
                vehiclePopup.View = checklist.View;
            };

            // Applies the same completeness rule as the enhanced checklist, and a complete
            // checklist always ends in the compliance popup.
            checklist.Done += delegate (object s, EventArgs e)
            {
                bool allQuestionsAnswered = true;
                session.LoginChecklist = checklist.CheckItemGroups;

                foreach (var bucket in session.LoginChecklist)
                {
                    if (bucket.Items.Count > 0 && bucket.UncheckedCount > 0)
                        allQuestionsAnswered = false;
                }

                if (allQuestionsAnswered == false)
                {
                    var alertController = UIAlertController.Create(" Incomplete Checklist", "The checklist has not been completed, please finish the whole checklist and then submit.", UIAlertControllerStyle.Alert);
                    var ok = UIAlertAction.Create("OK", UIAlertActionStyle.Cancel, null);
                    alertController.AddAction(ok);
                    show(alertController);
                    return;
                }

                // active
                session.LoginChecklistStatus = 1;

                vehiclePopup.View = vehicleDetailController.View;
                vehiclePopup.RemoveInformLeft();
                ComplianceService.ShowPopupMsgForCompliantVehicle(vehiclePopup, checklist.CheckItemGroups, show, doneAction);
            };

            // EmployeeId takes the driver's number when a driver is known.
            if (session.LoginDriver != null)
                vehicleDetailController.EmployeeId = session.LoginDriver.Number;

            // If the driver list comes from the drivers endorsed for the vehicle, the driver has to be selected again.
            if (Settings.Instance.EndorsementDriversAsDriverList && session.LoginVehicle != null)
            {
                // Always clear out the driver when they log in
                session.LoginDriver = null;
                // Cleared together with the session's driver.
                vehicleDetailController.Driver = null;
            }

            // Driver & Vehicle either gotten from local saved (default), Schduke Panel or Login.
            // Just show clear field for filling
            if (session.LoginVehicle != null)
            {
                vehicleDetailController.KmReadingLabel.Text = session.LoginVehicle.Kilometreage.ToString();
                vehicleDetailController.HourMeterReadingLabel.Text = session.LoginVehicle.HourReading.ToString();
            }
            else
            {
                // Without a vehicle, hand entry is required unless the endorsed drivers setting is
                // on.
                if (Settings.Instance.EndorsementDriversAsDriverList != true)
                    vehicleDetailController.ViewMustBeFilled = true;
            }

            // Computed after the driver may have been cleared above, so in the endorsed case the
            // driver is always asked for unless HideDriver is set.
            vehicleDetailController.NeedDriver = !Settings.Instance.HideDriver && session.LoginDriver == null;
            vehicleDetailController.NeedVehicle = session.LoginVehicle == null;

            var driverMustBeFilled = false;
            var vehicleMustBeFilled = false;


            // Get Driver from local saved reading
            if (session.LoginDriver == null)
            {
                vehicleDetailController.DriverBtnClick(vehicleDetailController, new EventArgs());
                vehicleDetailController.DriverTxt.Text = session.DriverName;
            }
            else
            {
                vehicleDetailController.DriverBtnClick(vehicleDetailController, new EventArgs());

                vehicleDetailController.DriverTxt.Text = session.DriverName;
                vehicleDetailController.Driver = session.LoginDriver;
            }


            if (session.LoginMode != LoginMode.Pin)
            {
                if (session.LoginVehicle != null)
                {
                    vehicleDetailController.VehicleTxt.Text = session.LoginVehicle.TruckNo;
                }
                else if (session.LoginSchedule != null)
                {
                    vehicleDetailController.VehicleTxt.Text = session.LoginSchedule.Registration;
                }

                vehicleDetailController.TransportClassCodeLbl.Text = session.LoginVehicle != null && session.LoginVehicle.TransportClass != null
                    ? session.LoginVehicle.TransportClass.Id
                    : "";
                vehicleDetailController.Vehicle = session.LoginVehicle;
                // The endorsed drivers come from the vehicle; they are null without one.
                vehicleDetailController.EndorsedDrivers = session.LoginVehicle?.EndorsedDrivers;
            }
            vehicleDetailController.VehicleTxt.Enabled = false;

            // With the endorsed drivers setting on, the driver field stays editable.
            if (Settings.Instance.EndorsementDriversAsDriverList != true)
                vehicleDetailController.DriverTxt.Enabled = false;

            show(vehiclePopup);
            vehiclePopup.ShowView(vehicleDetailController.View);

            // The skip check runs after the popup is shown but before the keyboard observers and
            // ShowLoginMode, so a skipped vehicle gets neither.
            if ((session.LoginVehicle != null) && (session.LoginVehicle.TransportClass != null) && (session.LoginVehicle.TransportClass.Id != null) && (Settings.Instance.SafetyCheckSkippedForTransportClasses != null))
            {
                foreach (string SkippedForTransportClass in Settings.Instance.SafetyCheckSkippedForTransportClasses)
                {
                    if (Convert.ToInt32(session.LoginVehicle.TransportClass.Id) == Convert.ToInt32(SkippedForTransportClass))
                    {
                        doneAction();
                        return;
                    }
                }
            }

            NSNotificationCenter.DefaultCenter.AddObserver(UIKeyboard.DidShowNotification, KeyBoardUpNotification);
            UIKeyboard.Notifications.ObserveWillHide(KeyBoardDownNotification);
            // Only the password flag is passed here.
            ShowLoginMode(session, vehicleDetailController, passwordRequired: vehicleDetailController.UserMustEnterPassword);
        }
    }
}
