/*
 * Three helpers for the vehicle inspection flow that read the shared session. ReportService checks
 * for questionnaires and logs the vehicle in use. QuestionnaireService shows the session's list
 * questions one screen at a time through the caller's show action. ComplianceService counts
 * unchecked items and reports the result in an alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Checklist;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using Dalvaria.WasteOnBoard.Model.Fleet;
using Dalvaria.WasteOnBoard.Model.Questionnaire;
using Dalvaria.WasteOnBoard.Util;
using UIKit;
using WasteOnBoard.DORBENO.Questionnaire;

namespace WasteOnBoard.Helper
{
    /// <summary>
    /// What the vehicle inspection reports: the vehicle in use goes to the log, questionnaires are
    /// allowed when the session has any.
    /// </summary>
    public static class ReportService
    {
        /// <summary>
        /// False when the session or its questionnaires are null, because a lifted comparison with
        /// null is false.
        /// </summary>
        public static bool AllowQuestinnaire => AppDelegateCommon.SharedInstance.Session?.Questionnaires?.Count > 0;

        public static void LogIsActiveVehicle(string loginMode, Truck vehicle, Driver driver, Route schedule = null)
        {
            // A null driver or run shows as empty text; a null vehicle throws.
            Logger.Info("VirHelper", string.Format("Active vehicle {0} ({1} login), driver {2}, run {3}",
                vehicle.TruckNo, loginMode, driver?.Name, schedule?.DisplayName));
        }
    }

    /// <summary>
    /// Runs the session's list questions one after another, then proceeds; with none it proceeds at once.
    /// </summary>
    public static class QuestionnaireService
    {
        public static void CheckIfQuestionnaireExistsAndProceed(List<CheckItemGroup> checklist, bool isChecklist, Action backPressed, Action close, Action<UIViewController> show, Action doneAction)
        {
            // Only the ListQuestion items of all questionnaires are asked, in questionnaire order.
            var questions = AppDelegateCommon.SharedInstance.Session?.Questionnaires?.SelectMany(q => q.Questions).OfType<ListQuestion>().ToList();
            // Cancelling calls backPressed, or close when backPressed is null. With no session the
            // list is empty, so doneAction runs at once.
            Ask(questions ?? new List<ListQuestion>(), 0, backPressed ?? close, show, doneAction);
        }

        /// <summary>
        /// The position is passed through the recursion: each save dismisses its screen and asks
        /// question index + 1, and once index passes the end doneAction runs. A cancel ends the
        /// chain.
        /// </summary>
        static void Ask(List<ListQuestion> questions, int index, Action cancelled, Action<UIViewController> show, Action doneAction)
        {
            if (index >= questions.Count)
            {
                doneAction();
                return;
            }
            var controller = new ListQuestionViewController(questions[index]);
            controller.OnSave += (s, answer) =>
            {
                controller.DismissViewController(true, null);
                Ask(questions, index + 1, cancelled, show, doneAction);
            };
            controller.Cancelled += (s, e) =>
            {
                controller.DismissViewController(true, null);
                cancelled?.Invoke();
            };
            show(controller);
        }
    }

    /// <summary>
    /// Tells the driver whether the vehicle passed the checklist, then closes the popup and finishes.
    /// </summary>
    public static class ComplianceService
    {
        public static void ShowPopupMsgForCompliantVehicle(Popup popup, List<CheckItemGroup> checklist, Action<UIViewController> show, Action doneAction)
        {
            // A null checklist counts as zero failures and shows as compliant. Otherwise
            // UncheckedCount is summed over the groups, so groups with 1 and 2 give 3 and the
            // not-compliant message.
            var failed = checklist == null ? 0 : checklist.Sum(g => g.UncheckedCount);
            var alert = UIAlertController.Create("Vehicle inspection",
                failed == 0 ? "The vehicle is compliant." : string.Format("The vehicle is not compliant: {0} check(s) failed.", failed),
                UIAlertControllerStyle.Alert);
            alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, a =>
            {
                // The popup is hidden only when the driver taps OK, and doneAction runs after
                // that.
                popup.Hide();
                doneAction();
            }));
            show(alert);
        }
    }
}
