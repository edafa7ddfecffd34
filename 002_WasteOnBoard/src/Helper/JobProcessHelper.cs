using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.Questionnaire;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.Util;
using WasteOnBoard.RouteDetail;
using WasteOnBoard.JobDetail.Transport;
using WasteOnBoard.UIViewControllers;

namespace WasteOnBoard.Helper
{
	public static partial class JobProcessHelper
    {
		private const string ErrorRouteNotSet = "Route not set headerview";

        /// <summary>
        /// A request barcode opens the request screen and skips every completion path below.
        /// </summary>
        private static void ShowHouseHoldJob(Job job, Session session, WasteDisposalInformation wasteInformation, Action onValid)
        {
			// is request ?
			if (WasteRequestOnBoardService.IsRequest (job.BarCode))
			{
				UIViewController wrOnBoardController = 
					ebaActions.StoryboardManager.InstantiateViewController<WrOnBoardViewController>();

				UINavigationController navigation = new UINavigationController (wrOnBoardController);

				session?.PushViewController (navigation, true);
			} else {
				// Materials take precedence over containers; when there are materials nothing
				// happens here, and only containers call onValid.
				if (job.MaterialCount > 0) {
					//we have materials
				} else if (job.ContainerCount > 0) {
					//we have containers
					onValid ();
				} else
					TryToCompleteJobBasedOnType (job, session, wasteInformation);
			}
        }

        /// <summary>
        /// Control and certificate jobs complete at once; normal and every other type ask for
        /// confirmation first.
        /// </summary>
        private static void TryToCompleteJobBasedOnType(Job job, Session session, WasteDisposalInformation wasteInformation)
        {
			switch(job.JobType)
			{
				case JobType.Normal:
					CompleteJobWithConfirm(job, session, wasteInformation);
					break;
				case JobType.Control:
					CompleteJob (job, session, wasteInformation);
					break;
				case JobType.Certificate:
					CompleteJob (job, session, wasteInformation);
					break;
				default:
					CompleteJobWithConfirm(job, session, wasteInformation);
					break;
			} 
        }

		private static void CompleteJobWithConfirm(Job job, Session session, WasteDisposalInformation wasteInformation)
        {
            ShowConfirmJob(job.WasteFlowNumber, () => CompleteJob(job, session, wasteInformation));
        }

		/// <summary>
		/// A job that is not started, or a household job without household waste information, is
		/// confirmed first, before the household checks run.
		/// </summary>
		public static void TryToCompleteJob(Job job, Session session, WasteDisposalInformation wasteInformation, string jobTitle)
        {
			if (job.Status != JobStatus.Started || (job.TreatmentType == TreatmentType.HouseHold && !(wasteInformation is WasteOnHouseholdInformation)))
            {
				ShowConfirmJob(jobTitle, () => ShowHouseHoldJob(job, session, wasteInformation, () => CompleteJob(job, session, wasteInformation)));
                return;
            }
			ShowHouseHoldJob(job, session, wasteInformation, () => CompleteJob(job, session, wasteInformation));
        }

		/// <summary>
		/// Throws on a null session, because every path ends in pushing the last-job screen on it.
		/// </summary>
		private static void CompleteJob(Job job, Session session, WasteDisposalInformation wasteInformation)
        {
			if (session == null)
				throw new ArgumentNullException(nameof(session));
			var workFlow = new WorkFlow();

			var nav = ebaActions.StoryboardManager.InstantiateViewController<LastJobViewController>();

			// Not-started jobs and requests first ask for the odometer, then start, then collect,
			// and only then show the last-job screen; this order means the screen never opens
			// before the start is done.
			if (job.Status == JobStatus.NotStarted || job.IsRequest)
			{
				ManualOdoMeterInput
				(
					() => 
					{
						workFlow.StartJob (job, (sStart) => 
						{
							// Without waste information the collect step is skipped and the screen
							// opens straight after the start.
							if (wasteInformation != null)
								workFlow.CollectJob(job, new List <SellaLinDisposalInformation> () { wasteInformation }, (sColl) => 
								{
									nav.Job = job;
									session.PushViewController (nav);
								});
							else {
								nav.Job = job;
								session.PushViewController (nav);
							}
						});
					},
					true, 
					session, 
					job
				);
				return;
			}
			// Jobs that are already started skip the odometer and start steps.
			if (wasteInformation != null)
				workFlow.CollectJob(job, new List <SellaLinDisposalInformation> () { wasteInformation }, (sColl) => 
				{
					nav.Job = job;
					session.PushViewController (nav);
				});
			else {
				nav.Job = job;
				session.PushViewController (nav);
			}
        }

		/// <summary>
		/// The alert is shown on the main thread; a missing presenter is logged and the completion
		/// never runs.
		/// </summary>
		private static void ShowConfirmJob(string jobTitle, Action onComplete)
        {
			var alert = UIAlertController.Create("Opdracht afronden", "Weet u zeker dat u deze afvalstoom wilt afronden? WFN: " + jobTitle, UIAlertControllerStyle.Alert);
			
			alert.AddAction(UIAlertAction.Create("Ja", UIAlertActionStyle.Default, a => onComplete()));
			alert.AddAction(UIAlertAction.Create("Niet nu", UIAlertActionStyle.Cancel, null));

			try
			{
				// Shown from the interactable controller, so it also appears over a pushed screen.
				ebaActions.StoryboardManager.InvokeOnMainThread(()=>ebaActions.SessionInitializer().InteractableViewController.PresentViewController(alert, true, null));
			}
			catch(Exception e)
			{
				LoggerHelper.LogException(e);
			}
        }

		public static void TryToFailJob(UIButton button, Job job, Session session, Action onComplete)
        {
            try
            {
                var tabController = ebaActions.StoryboardManager.InstantiateViewController<FailedWasteDisposalController>();
                tabController.job = job;
                tabController.OnFailedComplete = onComplete;
                ShowFailedScreen(tabController, button);
            }
            catch (Exception exception)
            {
                LoggerHelper.LogException(exception);
            }
        }

        /// <summary>
        /// The button is cast back to UIButton to anchor the popover, so anything else passed in
        /// here fails and is only logged.
        /// </summary>
        private static void ShowFailedScreen(UIViewController nav, IDisposable button)
        {
            try
            {
                nav.ModalPresentationStyle = UIModalPresentationStyle.Popover;
                // Popover size is 70% of the app frame width and 80% of its height; for example a
                // 1024 by 768 frame gives about 717 by 614.
                nav.PreferredContentSize = new CoreGraphics.CGSize(UIScreen.MainScreen.ApplicationFrame.Width * 0.7f,
                                                                   UIScreen.MainScreen.ApplicationFrame.Height * 0.8f);

                var presentationController = nav.PopoverPresentationController;

                if (presentationController != null)
                {
                    presentationController.Delegate = new UIWindowViewHelper.PopoverDelegate();
                    presentationController.PermittedArrowDirections = UIPopoverArrowDirection.Any;
                    presentationController.SourceView = AppDelegateHelper.CurrentView;
					presentationController.SourceRect =((UIButton)button).Frame;
                }

                (AppDelegateHelper.CurrentViewController).PresentViewController(nav, true, null);
            }
            catch (Exception exception)
            {
                LoggerHelper.LogException(exception);
            }
		}

		public static void TryToReportHouseHoldFailure(UIButton button, Job job, Session session, Action onComplete)
		{
			try
			{
				var failedWasteDisposalController = ebaActions.StoryboardManager.InstantiateViewController<FailedWasteDisposalController>();
				failedWasteDisposalController.job = job;
				failedWasteDisposalController.OnFailedComplete = onComplete;
				ShowFailedScreen(failedWasteDisposalController, button);
			}
			catch (Exception exception)
			{
				LoggerHelper.LogException(exception);
			}
		}


		/// <summary>
		/// Throws on a null session before the alert is built, because the save action needs it.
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
				   // An empty entry closes the alert without pausing. Non-numeric or too large
				   // input makes Convert.ToInt32 throw inside the action.
				   var speed = endOdoAlert.TextFields[0].Text;
				   if (!string.IsNullOrEmpty(speed))
				   {
					   // The position is tracked before the pause, so the pause follows the latest
					   // fix.
					   session.TrackPos();
					   session.WorkFlow.PauseJob(job, onCompleted, Convert.ToInt32(speed));
				   }
			   }));

			endOdoAlert.AddAction(UIAlertAction.Create("Annuleren", UIAlertActionStyle.Cancel, null));

            AppDelegateHelper.CurrentViewController.PresentViewController(endOdoAlert, true, null);
		}

        #region -- Show transport document --

		/// <summary>
		/// Without a job or session, on phones the null session stops the push, so only tablets
		/// show the document.
		/// </summary>
		public static void ShowTransportDocument(EbaInfo document, UIButton button)
		{
			ShowTransportDocument(document, button, null, null);
		}

		private static void ShowTransportDocument(EbaInfo document, UIButton button, Job job, Session session)
        {
			var docController = ebaActions.StoryboardManager.InstantiateViewController<TransportDocumentPresentController>();
			docController.EbaInfo = document;
			if (job != null)
				docController.CurrentJob = job;

			if (session != null)
				docController.Session = session;

			// Phones push the document on the session stack; tablets show it as a popover anchored
			// to the button.
			if (UICardsViewController.UserInterfaceIdiomIsPhone)
			{
				session?.PushViewController(docController);
			}
			else
			{
				docController.ModalTransitionStyle = UIModalTransitionStyle.FlipHorizontal;
				docController.ModalPresentationStyle = UIModalPresentationStyle.CurrentContext;

				var navController = new UINavigationController(docController);

				var presentationController = navController.PopoverPresentationController;
				if (presentationController != null)
				{
					presentationController.PermittedArrowDirections = (UIPopoverArrowDirection.Right);
					presentationController.SourceView = AppDelegateHelper.CurrentView;

					// With no button the popover keeps its default source rectangle.
					if (button != null)
						presentationController.SourceRect = button.Frame;

					presentationController.Delegate = new UIWindowViewHelper.PopoverDelegate();
				}

                (AppDelegateHelper.CurrentViewController).PresentViewController(navController, true, null);
			}
			
        }

		/// <summary>
		/// On tablets the document is shown through the start-disposal controller instead of the
		/// shared popover path.
		/// </summary>
		public static void ShowTransportDocument(Job job, Session session, UIButton button)
		{
			TransportDocumentService transportDocumentService = new TransportDocumentService();
			EbaInfo document = transportDocumentService.Get(job.TransportDocumentId);

			if (document != null)
			{
				if (UICardsViewController.UserInterfaceIdiomIsPhone)
					ShowTransportDocument(document, button, job, session);
				else
				{
					var startWasteController = ebaActions.StoryboardManager.InstantiateViewController<StartWasteDisposalController>();
					startWasteController.ShowTransportDocument(document, button, job, session);
				}
			}
			else
			{
                var alert = UIAlertController.Create("Geen transportbescheid beschikbaar", "Er is geen transportbescheid beschikbaar voor deze afvalstroom.", UIAlertControllerStyle.Alert);
                alert.AddAction(UIAlertAction.Create("Ok", UIAlertActionStyle.Default, null));
                AppDelegateHelper.CurrentViewController.PresentViewController(alert, true, null);
			}
		}
       #endregion

        #region -- MyDocumentInteractionControllerDelegate -- 

		class MyDocumentInteractionControllerDelegate : UIDocumentInteractionControllerDelegate
		{
		}

		#endregion
	}
}
