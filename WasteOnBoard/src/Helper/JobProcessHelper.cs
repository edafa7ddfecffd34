/*
 * Drives the driver's job actions from the screens: completing, failing and pausing a job, and
 * showing its transport document. TryToCompleteJob may ask for a confirmation first. It then hands
 * the job to ShowHouseHoldJob, which picks a path from the ring-in flag, the customer materials
 * and the containers. A job with neither materials nor containers goes by service type to
 * CompleteJob, which may first ask for a start odometer, starts and completes the job and then
 * pushes its detail screen. Failure screens open as popovers, and pausing asks for the odometer
 * first. TryJobOperation runs a state change and turns a refused one into an alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.Questionnaire;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.Util;
using WasteOnBoard.JobDetail;
using WasteOnBoard.RouteDetail;
using WasteOnBoard.JobDetail.Transport;
using WasteOnBoard.UIViewControllers;

namespace WasteOnBoard.Helper
{
	public static partial class JobProcessHelper
    {
		private const string ErrorRouteNotSet = "Route not set headerview";
		/// <summary>
		/// Tag passed to every Logger call in this class.
		/// </summary>
		private const string LogSource = "JobProcessHelper";

        /// <summary>
        /// A ring-in job gets its detail screen in a new navigation controller. Otherwise, a job
        /// with containers to service hands control to onValid, and a job with neither materials
        /// nor containers is completed according to its service type.
        /// </summary>
        private static void ShowHouseHoldJob(Job job, Session session, WasteDisposalInformation wasteInformation, Action onValid)
        {
			// is request ?
			if (job.IsRingIn)
			{
				UIViewController wrOnBoardController = 
					new JobDetailController { Job = job };

				UINavigationController navigation = new UINavigationController (wrOnBoardController);

				// With a null session nothing is pushed and no error is raised.
				session?.PushViewController (navigation, true);
			} else {
				// A null material list makes the comparison null and so false, which means the
				// container check is reached next.
				if (job.CustomerMaterials?.Count > 0) {
					//we have materials
				} else if (job.ContainersToService > 0) {
					//we have containers
					onValid ();
				} else
					TryToCompleteJobBasedOnType (job, session, wasteInformation);
			}
        }

        private static void TryToCompleteJobBasedOnType(Job job, Session session, WasteDisposalInformation wasteInformation)
        {
			// A missing ServiceType gives a null switch value, which falls to the default case and
			// so is confirmed like a pickup.
			switch(job.ServiceType?.ServiceTypeType)
			{
				case ServiceTypeType.Pickup:
					// Pickups and unknown types ask for a second confirmation. Deliveries and
					// relocations complete at once.
					CompleteJobWithConfirm(job, session, wasteInformation);
					break;
				case ServiceTypeType.Delivery:
					CompleteJob (job, session, wasteInformation);
					break;
				case ServiceTypeType.Relocate:
					CompleteJob (job, session, wasteInformation);
					break;
				default:
					CompleteJobWithConfirm(job, session, wasteInformation);
					break;
			} 
        }

		private static void CompleteJobWithConfirm(Job job, Session session, WasteDisposalInformation wasteInformation)
        {
            // This prompt shows the job's waste flow number, where TryToCompleteJob's prompt shows
            // the caller's title.
            ShowConfirmJob(job.WasteFlowNumber, () => CompleteJob(job, session, wasteInformation));
        }

		public static void TryToCompleteJob(Job job, Session session, WasteDisposalInformation wasteInformation, string jobTitle)
        {
			// The confirmation is asked when the job is not being worked, or when it belongs to a
			// route (RouteId above 0) while the disposal info is missing or not of route type.
			// Example: a Processing job with RouteId 5 and null wasteInformation gives null !=
			// Route, which is true, so the alert is shown. The same job with RouteId 0 goes
			// straight on.
			if (job.JobStatus != JobStatus.Processing || (job.RouteId > 0 && wasteInformation?.WasteDisposalType != WasteDisposalType.Route))
            {
				ShowConfirmJob(jobTitle, () => ShowHouseHoldJob(job, session, wasteInformation, () => CompleteJob(job, session, wasteInformation)));
                return;
            }
			ShowHouseHoldJob(job, session, wasteInformation, () => CompleteJob(job, session, wasteInformation));
        }

		private static void CompleteJob(Job job, Session session, WasteDisposalInformation wasteInformation)
        {
			// The null check comes before any prompt, so no alert is shown for a missing session.
			if (session == null)
				throw new ArgumentNullException(nameof(session));
			// The detail controller gets its Job only just before it is pushed, on each path
			// below.
			var nav = new JobDetailController { Session = session };

			// A job that is not yet started, or a ring-in job, is started inside the odometer
			// callback. If the odometer prompt is cancelled or holds no number, the job is neither
			// started nor completed.
			if (job.JobStatus == JobStatus.NotStarted || job.IsRingIn)
			{
				ManualOdoMeterInput
				(
					() => 
					{
						session.StartJob (job);
						{
							// Without disposal info the job is only started and its detail screen
							// is shown.
							if (wasteInformation != null)
							{
								session.CompleteJob(job, wasteInformation);
								{
									nav.Job = job;
									session.PushViewController (nav);
								}
							}
							else {
								nav.Job = job;
								session.PushViewController (nav);
							}
						}
					},
					true, 
					session, 
					job
				);
				// Returning here keeps the steps below from completing the job a second time.
				return;
			}
			// A job already under way skips the start and the odometer prompt.
			if (wasteInformation != null)
			{
				session.CompleteJob(job, wasteInformation);
				{
					nav.Job = job;
					session.PushViewController (nav);
				}
			}
			else {
				nav.Job = job;
				session.PushViewController (nav);
			}
        }

		/// <summary>
		/// onComplete runs only from the default action; the cancel action closes the alert with no
		/// callback. An error while showing the alert is logged and not thrown, so the caller
		/// cannot tell that nothing appeared.
		/// </summary>
		private static void ShowConfirmJob(string jobTitle, Action onComplete)
        {
			var alert = UIAlertController.Create("Opdracht afronden", "Weet u zeker dat u deze afvalstoom wilt afronden? WFN: " + jobTitle, UIAlertControllerStyle.Alert);
			
			alert.AddAction(UIAlertAction.Create("Ja", UIAlertActionStyle.Default, a => onComplete()));
			alert.AddAction(UIAlertAction.Create("Niet nu", UIAlertActionStyle.Cancel, null));

			try
			{
				AppDelegateCommon.SharedInstance.ShowAlert(alert);
			}
			catch(Exception e)
			{
				Logger.Error(LogSource, e);
			}
        }

		public static void TryToFailJob(UIButton button, Job job, Session session, Action onComplete)
        {
            try
            {
                // The failure controller gets the job and the completion callback, and then shows
                // as a popover anchored at the button. Any exception is logged.
                var tabController = new FailedWasteDisposalController(session);
                tabController.job = job;
                tabController.OnFailedComplete = onComplete;
                ShowFailedScreen(tabController, button);
            }
            catch (Exception exception)
            {
                Logger.Error(LogSource, exception);
            }
        }

        /// <summary>
        /// The popover is sized to 70% of the application frame's width and 80% of its height; a
        /// 1024 by 768 frame gives 716.8 by 614.4 points. The button travels as IDisposable and is
        /// cast back to UIButton, so any other type throws InvalidCastException, which the catch
        /// logs, and then nothing is shown.
        /// </summary>
        private static void ShowFailedScreen(UIViewController nav, IDisposable button)
        {
            try
            {
                nav.ModalPresentationStyle = UIModalPresentationStyle.Popover;
                nav.PreferredContentSize = new CoreGraphics.CGSize(UIScreen.MainScreen.ApplicationFrame.Width * 0.7f,
                                                                   UIScreen.MainScreen.ApplicationFrame.Height * 0.8f);

                var presentationController = nav.PopoverPresentationController;

                // The popover settings are applied only when the controller has a popover
                // presentation controller.
                if (presentationController != null)
                {
                    presentationController.Delegate = new UIPopoverControllerDelegate();
                    presentationController.PermittedArrowDirections = UIPopoverArrowDirection.Any;
                    presentationController.SourceView = AppDelegateCommon.SharedInstance.Window;
					presentationController.SourceRect =((UIButton)button).Frame;
                }

                AppDelegateCommon.SharedInstance.ShowAlert(nav);
            }
            catch (Exception exception)
            {
                Logger.Error(LogSource, exception);
            }
		}

		/// <summary>
		/// Opens the same failure screen as TryToFailJob, with the same logging of errors.
		/// </summary>
		public static void TryToReportHouseHoldFailure(UIButton button, Job job, Session session, Action onComplete)
		{
			try
			{
				var failedWasteDisposalController = new FailedWasteDisposalController(session);
				failedWasteDisposalController.job = job;
				failedWasteDisposalController.OnFailedComplete = onComplete;
				ShowFailedScreen(failedWasteDisposalController, button);
			}
			catch (Exception exception)
			{
				Logger.Error(LogSource, exception);
			}
		}


		/// <summary>
		/// Asks for the odometer reading before the job is paused. Saving with an empty field
		/// closes the alert and does nothing, so the job stays as it was.
		/// </summary>
		public static void TryToPauseJob(Job job, Session session, System.Action onCompleted)
		{
			if (session == null)
				throw new ArgumentNullException(nameof(session));

			UIAlertController endOdoAlert =  UIAlertController.Create("Eindstand odometer",
                                                                      "Voer het huidige klaverblad in:",
                                                                      UIAlertControllerStyle.Alert);

			endOdoAlert.AddTextField((field) =>
			{
				field.Placeholder = "Huidige klaverblad";
				field.KeyboardType = UIKeyboardType.NumberPad;
			});

			endOdoAlert.AddAction(UIAlertAction.Create("Opslaan", UIAlertActionStyle.Default,
			   (a) =>
			   {
				   var speed = endOdoAlert.TextFields[0].Text;
				   if (!string.IsNullOrEmpty(speed))
				   {
					   session.TrackPos();
					   // Convert.ToInt32 throws on text that does not fit an int, such as a value
					   // above 2147483647.
					   session.CurrentOdoMeter = Convert.ToInt32(speed);
					   session.PauseJob(job);
					   // onCompleted runs only after the pause has been stored, and may be null.
					   onCompleted?.Invoke();
				   }
			   }));

			endOdoAlert.AddAction(UIAlertAction.Create("Annuleren", UIAlertActionStyle.Cancel, null));

            AppDelegateCommon.SharedInstance.ShowAlert(endOdoAlert);
		}

		/// <summary>
		/// With a manual start odometer the driver enters the reading first (the job's start, when
		/// isStart); the action runs after it is saved, or at once when no reading is asked.
		/// </summary>
		private static void ManualOdoMeterInput(Action onDone, bool isStart, Session session, Job job)
		{
			// When no start reading is needed, onDone runs at once and synchronously, before this
			// method returns.
			if (!isStart || !session.VehicleHasStartOdoMeter())
			{
				onDone();
				return;
			}

			var odoAlert = UIAlertController.Create("Beginstand odometer", "Voer het huidige klaverblad in:", UIAlertControllerStyle.Alert);
			odoAlert.AddTextField(field => field.KeyboardType = UIKeyboardType.NumberPad);
			odoAlert.AddAction(UIAlertAction.Create("Opslaan", UIAlertActionStyle.Default, a =>
			{
				// If TryParse fails, for an empty field or a value too large for an int, the alert
				// closes without onDone. The job then stays unstarted until the driver tries
				// again.
				if (int.TryParse(odoAlert.TextFields[0].Text, out int odometer))
				{
					session.CurrentOdoMeter = odometer;
					onDone();
				}
			}));
			odoAlert.AddAction(UIAlertAction.Create("Annuleren", UIAlertActionStyle.Cancel, null));
			AppDelegateCommon.SharedInstance.ShowAlert(odoAlert);
		}

        #region -- Show transport document --

		/// <summary>
		/// This overload passes no job and no session. On a phone the nested
		/// session?.PushViewController therefore pushes nothing.
		/// </summary>
		public static void ShowTransportDocument(EbaInfo document, UIButton button)
		{
			ShowTransportDocument(document, button, null, null);
		}

		private static void ShowTransportDocument(EbaInfo document, UIButton button, Job job, Session session)
        {
			var docController = new TransportDocumentPresentController(document);
			if (job != null)
				docController.CurrentJob = job;

			if (session != null)
				docController.Session = session;

			// A phone pushes the document screen onto the session's navigation. Other devices wrap
			// it in a navigation controller and show it as a popover pointing right.
			if (UICardsViewController.UserInterfaceIdiomIsPhone)
			{
				session?.PushViewController(docController);
			}
			else
			{
				docController.ModalTransitionStyle = UIModalTransitionStyle.FlipHorizontal;
				docController.ModalPresentationStyle = UIModalPresentationStyle.CurrentContext;

				var navController = new UINavigationController(docController);
				navController.ModalPresentationStyle = UIModalPresentationStyle.Popover;

				var presentationController = navController.PopoverPresentationController;
				if (presentationController != null)
				{
					presentationController.PermittedArrowDirections = (UIPopoverArrowDirection.Right);
					presentationController.SourceView = AppDelegateCommon.SharedInstance.Window;

					// Without a button the source rectangle keeps its default.
					if (button != null)
						presentationController.SourceRect = button.Frame;

					presentationController.Delegate = new UIPopoverControllerDelegate();
				}

                AppDelegateCommon.SharedInstance.ShowAlert(navController);
			}
			
        }

		public static void ShowTransportDocument(Job job, Session session, UIButton button)
		{
			// The document comes from the job's extra data. When either level is null, the alert
			// below tells the driver there is none.
			EbaInfo document = job.Extra?.EbaDocument;

			if (document != null)
			{
				// Both idioms pass the job and session, so the phone path has a session to push
				// onto.
				if (UICardsViewController.UserInterfaceIdiomIsPhone)
					ShowTransportDocument(document, button, job, session);
				else
				{
					ShowTransportDocument(document, button, job, session);
				}
			}
			else
			{
                var alert = UIAlertController.Create("Geen transportbescheid beschikbaar", "Er is geen transportbescheid beschikbaar voor deze afvalstroom.", UIAlertControllerStyle.Alert);
                alert.AddAction(UIAlertAction.Create("Ok", UIAlertActionStyle.Default, null));
                AppDelegateCommon.SharedInstance.ShowAlert(alert);
			}
		}
       #endregion

		/// <summary>
		/// Runs a change of a job's state; one that the job's rules refuse is shown to the driver
		/// (and so not sent). Tells whether it was done.
		/// </summary>
		internal static bool TryJobOperation(string action, Action operation)
		{
			try
			{
				operation();
				// The action is logged only after the operation returned without an exception.
				Logger.Info(LogSource, action);
				return true;
			}
			catch (Exception ex) when (ex is InvalidOperationException || ex is ArgumentException)
			{
				Logger.Warn(LogSource, action + ": " + ex.Message);
				AppDelegateCommon.SharedInstance.ShowAlert(TextConstants.GetText("Job operation refused"), ex.Message, TextConstants.GetText(TextConstants.Label.Done));
				return false;
			}
		}

		/// <summary>
		/// Screens a job opens go over the app's top screen, as the session's navigation stack (on an
		/// iPad the split view's detail panel).
		/// </summary>
		internal static void PushViewController(this Session session, UIViewController controller, bool animated = true)
		{
			var top = AppDelegateCommon.SharedInstance.TopController;
			// The navigation controller is looked up in order: the tab bar's selected tab, then
			// the last controller of a split view, then the top controller itself. Example: a
			// split view holding [master, detailNav] pushes onto detailNav. When none of these is
			// a navigation controller, the screen is presented through ShowAlert instead.
			var navigation = (top as UITabBarController)?.SelectedViewController as UINavigationController
				?? (top as UISplitViewController)?.ViewControllers.LastOrDefault() as UINavigationController ?? top as UINavigationController;
			if (navigation != null)
				navigation.PushViewController(controller, animated);
			else
				AppDelegateCommon.SharedInstance.ShowAlert(controller);
		}

        #region -- MyDocumentInteractionControllerDelegate -- 

		class MyDocumentInteractionControllerDelegate : UIDocumentInteractionControllerDelegate
		{
		}

		#endregion
	}
}
