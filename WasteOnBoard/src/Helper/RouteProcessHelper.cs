/*
 * Runs a route's lifecycle from the screens: starting it once a position is known, ending it after
 * an end odometer reading, and cancelling it. ChangeRouteState refuses while protocol data still
 * waits to be sent. Otherwise it takes the GPS fix or the last known position, and goes on through
 * TryToStartRoute, ShowPopupForProcessRoute and StartRoute to session.TryStartRoute. The
 * completion runs only when that call succeeds. Every way of ending a route asks for the end
 * odometer in an alert. EndRoute also validates the route and checks that it is the current one.
 * The EndHouseHoldRoute overload that takes a job validates that job and opens itself again after
 * an error.
 */
using System;
using System.Linq;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.Util;
using WasteOnBoard.DORBENO.Home;
using WasteOnBoard.RouteDetail;
using MonoTouch.Dialog;

namespace WasteOnBoard.Helper
{
	public static class RouteProcessHelper
	{
		private static readonly string RouteChange = "Route in behandeling";

		public static void ChangeRouteState(Session session, int routeId, string logSource, bool showDetail, Action complete)
		{
			// While protocol messages wait, the route state is left unchanged. With showDetail
			// set, the position is still refreshed.
			if (session.ProtocolWaiting)
			{
				var controller = UIAlertController.Create("Huidige route", "Kan huidige route status niet wijzigen zolang er nog informatie verzonden moet worden.", UIAlertControllerStyle.Alert);
				controller.AddAction(UIAlertAction.Create("Ok", UIAlertActionStyle.Cancel, null));
                AppDelegateCommon.SharedInstance.TopController.PresentViewController(controller, true, null);
				if(showDetail)
					session.UpdatePosition(position => session.UpdateLocation(position));
				return;
			}

			session.TrackPos();
			session.UpdatePosition(position =>
				{
					string logMessage;
					// A valid GPS fix is copied to LastLocation and nothing is logged.
					if (GpsHelper.Instance.IsLocationAvailable)
                    {
						session.LastLocation = GpsHelper.Instance.Position;
                    } 
					else 
					{
						logMessage = $"[GPS] - invalid for query WasteProcessors with Source: {logSource}";
						var position1 = new PositionProvider().GetCurrentPosition();

						if (position1 != null)
						{
							session.LastLocation = position1.ToLocation();
							logMessage = $"{logMessage} - reading last known position {position1}";
						} 
						else 
						{
							// Without a last known position, LastLocation keeps whatever value it
							// held before.
							logMessage += "No last known position available";
						}

						Logger.Debug("RouteProcessHelper", logMessage, "");
						// LastLocation may still hold an earlier fix, so the route start is
						// refused only when neither source nor any earlier value gives one.
						if (session.LastLocation == null)
						{
							logMessage = $"[RouteProcessHelper.ChangeRouteState] {string.Format("Route status wijziging niet mogelijk, geen huidige positie mogelijk. Als er een wifi verbinding beschikbaar is kan Google helpen uw positie te bepalen. U hoeft er niet mee te connecteren.\nLast error: {0}", GpsHelper.Instance.Error)}";
							Logger.Debug("RouteProcessHelper", logMessage, "");
							AppDelegateCommon.SharedInstance.TopController.PresentViewController(UIAlertHelper.CreateAlert("Route status wijzigen mislukt", $"Route status wijziging niet mogelijk, geen huidige positie mogelijk. Als er een Wi-Fi verbinding beschikbaar is kan Google helpen uw positie te bepalen. U hoeft er niet mee te connecteren.\nLast error: {GpsHelper.Instance.Error}"), true, null);

							// This return leaves the update callback, so the route is not started
							// and complete is not called.
							return;
						}
						else
						{
							var position2 = session.LastLocation;
							logMessage = $"location to latitude {position2.Latitude}, longitude: {position2.Longitude}, timestamp: {position2.Time}, horiz accuracy {position2.HorizontalAccuracy}, speed: {position2.Speed}";
							Logger.Debug("RouteProcessHelper", logMessage, "");
						}
					}
					// The route of the given id is the one started.
					TryToStartRoute(session, routeId, complete, session.Routes?.Find(r => r.RouteUniqueId == routeId));
				});
		}


		/// <summary>
		/// showDetail is always false here, so this always takes the start path.
		/// </summary>
		public static void TryToStartRoute(Session session, int routeId, Action complete, Route route)
		{
			ShowPopupForProcessRoute(session, routeId, false, complete, route);
		}

		/// <summary>
		/// Every argument is checked before the session is asked. complete runs only when
		/// TryStartRoute reports success.
		/// </summary>
		private static void StartRoute(Session session, Route route, Action complete)
		{
			if (session == null)
				throw new ArgumentNullException(nameof(session));
			if (route == null)
				throw new ArgumentNullException(nameof(route));
			if (complete == null)
				throw new ArgumentNullException(nameof(complete));
            if(session.TryStartRoute(route))
                complete();
        }

		/// <summary>
		/// Shows the WrongRoute alert unless the given route is the current one.
		/// </summary>
		private static void ShowPopUpForDetailOnly(Session session, Route route)
		{
			if(session == null)
				throw new ArgumentNullException(nameof(session));

			if (session.CurrentRoute != null && session.CurrentRoute.RouteUniqueId == route.RouteUniqueId)
			{
			}
			else
			{
				WrongRoute();
			}			
		}

		/// <summary>
		/// The alert has a title and a single action that only dismisses it.
		/// </summary>
		private static void WrongRoute()
        {
			var alert = new UIAlertController { Title = "Route in behandeling" };
            alert.AddAction(UIAlertAction.Create("Weet ik", UIAlertActionStyle.Default, null));
			AppDelegateCommon.SharedInstance.TopController.PresentViewController(alert, true, null);
        }

		private static void ShowPopupForProcessRoute(Session session, int routeId, bool showDetail, Action complete, Route route)
		{
			if (showDetail)
			{
				ShowPopUpForDetailOnly(session, route);
			} 
			else
			{
				if(session.CurrentRoute != null)
				{
					// With a route already current, the start goes ahead when a route object was
					// given or the id matches the current route. A null route with a matching id
					// reaches StartRoute and throws ArgumentNullException.
					if(route != null || session.CurrentRoute.RouteUniqueId == routeId)
					{
						StartRoute(session, route, complete);
					}
				}
				else
				{
					// start another route
					StartRoute(session, route, complete);
				}
				
			}
		}

		/// <summary>
		/// The one lasting effect is that the route's display name is recorded as an activity, and
		/// only when a GPS recorder exists.
		/// </summary>
		internal static void NavigateToRouteDetail(Session session, Route route)
        {
            var headerView = new RouteDetailHeader(IntPtr.Zero)
            {
                Session = session,
                Route = route
            };

            var rootElement = new RootElement(string.Empty)
            {
                UnevenRows = true
            };

            Device.GpsRecorder?.RecordActivity(route.DisplayName);
        }

		/// <summary>
		/// Cancelling goes through EndRoute, so it still asks for the end odometer and validates
		/// the route.
		/// </summary>
		public static void CancelRoute(Route route, Session session, Action onComplete)
		{
			EndRoute(session, route, onComplete);
		}

        /// <summary>
        /// Ends the session's current route rather than the route passed in, which is only checked
        /// for null. Saving with an empty field, or with no current route, closes the alert and
        /// does nothing.
        /// </summary>
        public static void EndHouseHoldRoute(Route route, Session session, System.Action onCompleted)
        {
			if (session == null)
				throw new ArgumentNullException(nameof(session));
			
			if (route == null)
				throw new ArgumentNullException(nameof(route));

			UIAlertController endOdoAlert = UIAlertController.Create("Eindstand odometer",
                                                                     "Voer het huidige klaverblad in:",
                                                                     UIAlertControllerStyle.Alert);

			endOdoAlert.AddTextField((field) => {
				field.Placeholder = "Huidige klaverblad";
				field.KeyboardType = UIKeyboardType.NumberPad;
			});

			endOdoAlert.AddAction(UIAlertAction.Create("Opslaan", UIAlertActionStyle.Default,
               (a) => 
               {

                   var endOdo = endOdoAlert.TextFields[0].Text;

                   if (!string.IsNullOrEmpty(endOdo) && session.CurrentRoute != null)
                   {
                       session.CurrentRoute.EndOdoMeter = Convert.ToInt32(endOdo);
                       session.EndRoute(session.CurrentRoute, onCompleted);
                   }
               }));

			endOdoAlert.AddAction(UIAlertAction.Create("Annuleren", UIAlertActionStyle.Cancel, null));

            AppDelegateCommon.SharedInstance.TopController.PresentViewController(endOdoAlert, true, null);
        }

		/// <summary>
		/// A failed job skips validation. For any other job, the processor and material messages
		/// are joined, and an empty result means valid.
		/// </summary>
		public static void EndHouseHoldRoute(Route route, Session session, Job job, System.Action onCompleted)
		{
			if (session == null)
				throw new ArgumentNullException(nameof(session));

			if (route == null)
				throw new ArgumentNullException(nameof(route));

			UIAlertController endOdoAlert = UIAlertController.Create("Eindstand odometer",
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
				   string error = "";
				   if (job.JobStatus != JobStatus.Failed)
				   {
					   error = ValidationHelper.ValidateProcessor(job) + ValidationHelper.ValidateMaterial(job);
				   }

				   if (string.IsNullOrEmpty(error))
				   {
					   var endOdo = endOdoAlert.TextFields[0].Text;

					   if (!string.IsNullOrEmpty(endOdo) && session?.CurrentRoute != null)
					   {
						   // A job still being worked is ended before the route so it is not left open
						   // (a completed one was ended when it was completed).
						   if (job.JobStatus == JobStatus.Processing || job.JobStatus == JobStatus.Paused)
						   {
							   session.CompleteJob(job);
						   }

						   session.CurrentRoute.EndOdoMeter = Convert.ToInt32(endOdo);
						   session?.EndRoute(session.CurrentRoute, () =>
							{
								// The callback runs once the session has ended the route. It
								// tracks the position, clears the current route and puts every job
								// of the route back to uncompleted, in that order, before
								// onCompleted.
								session.TrackPos();
								session.CurrentRoute = null; 
								// ToList takes a copy, so ResetJobToUncomplete can change
								// session.Jobs while the loop runs.
								foreach (var routeJob in session.Jobs.Where(j => j.RouteId == route.RouteUniqueId).ToList()) session.ResetJobToUncomplete(routeJob);
								onCompleted();
							});
					   }
				   }
				   else
				   {
						// The completion runs once the error alert has been presented, and calls
						// this method again to show a fresh odometer prompt with the same
						// arguments.
						AppDelegateCommon.SharedInstance.TopController.PresentViewController(UIAlertHelper.CreateAlert(error), true, (() =>
						{
							EndHouseHoldRoute(route, session, job, onCompleted);
						}));
				   }
			   }));

			endOdoAlert.AddAction(UIAlertAction.Create("Annuleren", UIAlertActionStyle.Cancel, null));

            AppDelegateCommon.SharedInstance.TopController.PresentViewController(endOdoAlert, true, null);
		}

		private static void EndRouteAndStartNew(Route oldRoute, Route newRoute, Session session, Action onComplete)
		{
			if (session == null)
				throw new ArgumentNullException(nameof(session));

			// The new route is started only from EndRoute's callback, which means only after the
			// old route has ended.
			EndRoute(session, oldRoute, () =>
			{
				 	StartRoute(session, newRoute, onComplete);
			});
		}

        private static void EndRoute(Session session, Route route, Action onCompleted)
        {
			if (session == null)
				throw new ArgumentNullException(nameof(session));
			// With no current route this returns silently, and onCompleted never runs.
			if (session.CurrentRoute == null)
				return;

            // A null route means whatever route is current.
            if (route == null || session.CurrentRoute.RouteUniqueId == route.RouteUniqueId)
            {
                UIAlertController endOdoAlert = UIAlertController.Create("Eindstand odometer",
                                                                     "Voer het huidige klaverblad in:",
                                                                     UIAlertControllerStyle.Alert);

                endOdoAlert.AddTextField((field) => {
                    field.Placeholder = "Huidige Klaverblad";
                    field.KeyboardType = UIKeyboardType.NumberPad;
				});

				endOdoAlert.AddAction(UIAlertAction.Create("Opslaan", UIAlertActionStyle.Default,
                   (a) =>
                   {

                       var endOdo = endOdoAlert.TextFields[0].Text;

                       if (!string.IsNullOrEmpty(endOdo))
                       {
						   // Validation runs only after a non-empty reading. A failed validation
						   // leaves the route running; the driver is sent back to the root screen
						   // and the next route is tried.
						   var error = ValidationHelper.ValidateRoute(session?.CurrentRoute);
						   if (string.IsNullOrEmpty(error))
						   {
							   if (session?.CurrentRoute != null)
							   {
								   session.CurrentRoute.EndOdoMeter = Convert.ToInt32(endOdo);
								   session?.EndRoute(session.CurrentRoute, onCompleted);
							   }
						   }
                           else
						   {
							   var alert = UIAlertController.Create("Route Afronden", error, UIAlertControllerStyle.Alert);
								alert.AddAction(UIAlertAction.Create("Begrepen", UIAlertActionStyle.Cancel,
									(obj) =>
								   	{
									    (ControllerExtensions.SelectedController as UINavigationController)?.PopToRootViewController(true);
									    session?.TryStartNextRoute();
								   	}));

							    AppDelegateCommon.SharedInstance.TopController?.PresentViewController(alert, true, null);
						   }
                       }
                   }));

				endOdoAlert.AddAction(UIAlertAction.Create("Annuleren", UIAlertActionStyle.Cancel, null));


                AppDelegateCommon.SharedInstance.TopController.PresentViewController(endOdoAlert, true, null);

			}
            else
            {
                // Another route is running. OK returns to the root screen and tries to start the
                // requested route.
                var tripAlert = UIAlertController.Create("Route Afronden",
                                                         string.Format("Er loopt een andere route: {0}", session?.CurrentRoute.DisplayName),
                                                         UIAlertControllerStyle.Alert);



                tripAlert.AddAction(UIAlertAction.Create("Ok", UIAlertActionStyle.Default, 
                    (obj) => 
                    { 
                        (ControllerExtensions.SelectedController as UINavigationController)?.PopToRootViewController(true); 
                        session?.TryStartRoute(route); 
                    }));

				tripAlert.AddAction(UIAlertAction.Create("Annuleren", UIAlertActionStyle.Cancel, null));

				AppDelegateCommon.SharedInstance.TopController.PresentViewController(tripAlert, true, null);
            }
        }

        /// <summary>
        /// Yes leads to CancelRoute and so to EndRoute's odometer prompt; Annuleren closes without
        /// a callback.
        /// </summary>
        public static void ShowConfirmCancelRoute(Route route, Session session, Action onComplete)
        {
            var alert = UIAlertController.Create("Deze route afbreken", "Weet u zeker dat u de route wilt afbreken?", UIAlertControllerStyle.Alert);

			alert.AddAction(UIAlertAction.Create("Ja", UIAlertActionStyle.Default, a => CancelRoute(route, session, onComplete)));
			alert.AddAction(UIAlertAction.Create("Annuleren", UIAlertActionStyle.Cancel, null));


            AppDelegateCommon.SharedInstance.TopController.PresentViewController(alert, true, null);
        }
	}
}
