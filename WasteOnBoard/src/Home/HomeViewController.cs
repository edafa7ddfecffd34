/*
 * Runs the start screen of a driver's shift. It shows the current run's details and job counts.
 * With no run shown, the start button leads through a checklist and route selection to starting
 * one; during a run it ends the route. Session is the shared state: setting it subscribes to the
 * session's statistics, so the screen redraws on the main thread whenever they change, and
 * UpdateView reads everything from it. Log off may first push an odometer confirmation, then
 * ConfirmAndLogOff finishes the run, logs off and replaces the navigation stack with the login
 * view. On load and after log off, UpdateFilesOfMobile hands FileHelper a data-file cleanup unless
 * a holiday is in progress.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using System.IO;
using System.Linq;
using Foundation;
using MonoTouch.Dialog;
using UIKit;
using Dalvaria.WasteOnBoard.DataAccess;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using WasteOnBoard.Summary;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard.Home
{
	/// <summary>
	/// This is View Controller for home
	/// </summary>
	[Register("HomeViewController")]
	public partial class HomeViewController : UIViewController
	{
		private const string ViewName = "Start";
		private const string AlertJobsLeft = "Jobs Left";
		/// <summary>
		/// Button titles. SetBtnStartBreakTitle picks between the break pair from the drivers' team
		/// state, and UpdateView swaps in the route title when no run is shown.
		/// </summary>
		private const string ActionStartBreak = "Start Break";
		private const string ActionEndBreak = "End Break";
		private const string ActionStartRoute = "Start route";
		private const string ActionEndRoute = "End route";
		private const string ActionConfirmJobsLeft = "Confirm Jobs Left";

		private const string LogSource = "HomeViewController";

		/// <summary>
		/// Set at the end of the first ViewDidLayoutSubviews. The session pick-up and vehicle check
		/// therefore happen once per controller, even though layout passes repeat.
		/// </summary>
		private bool m_virAlreadyLoaded = false;
		private MyCardsView m_cardsView = null;
		/// <summary>
		/// The single popover owned by this screen. Each handler that opens a popover, and the
		/// inspection handler, first dismisses the current one, so at most one is up.
		/// </summary>
		private UIPopoverController m_popOver = null;
		/// <summary>
		/// Created in ViewDidLoad over the placeholder label's frame. Its portion width is set
		/// once, in the first layout pass.
		/// </summary>
		private PortionProgressBarView m_progressBar = null;

		/// <summary>
		/// Set by EndBreak when it ends the break directly, or when the driver declines the
		/// supervisor prompt.
		/// </summary>
		private bool _endBreakErrorMessageShown;

		/// <summary>
		/// Backing field of Session. It stays null while no started or recovered run is shown.
		/// </summary>
		private Session m_session = null;

		/// <summary>
		/// The session whose run is shown; setting it refreshes the screen once its view is loaded,
		/// and its figures follow the session's statistics from then on.
		/// </summary>
		public Session Session
		{
			get { return m_session; }
			set
			{
				// Unsubscribing from the old session comes first; otherwise its statistics would
				// keep redrawing this screen after a switch.
				if (m_session != null)
					m_session.Statistics.Updated -= HandleStatisticsUpdated;
				m_session = value;
				if (m_session != null)
					m_session.Statistics.Updated += HandleStatisticsUpdated;
				// Before the view loads, the outlets aren't there. The first redraw then comes
				// from ViewDidLayoutSubviews, which assigns Session again.
				if (this.IsViewLoaded)
					UpdateView();
			}
		}

		private void HandleStatisticsUpdated(object sender, EventArgs e)
		{
			// The redraw is marshalled to the main thread, so UIKit is touched only there whatever
			// thread raises Updated. It is skipped if the view is no longer loaded by then.
			InvokeOnMainThread(() =>
			{
				if (this.IsViewLoaded)
					UpdateView();
			});
		}

		/// <summary>
		/// The odometer confirmation used at log off.
		/// </summary>
		private ConfirmInputViewController ConfirmInputViewController { get; } = new ConfirmInputViewController();

		public HomeViewController()
		{
		}

		/// <summary>
		/// Uses the app's session, or else the last one stored on the device. While that session's
		/// holiday is in progress, no files are touched. Otherwise FileHelper gets a filter
		/// matching files in json_history plus the data files (.json, .db and its -shm and -wal
		/// companions, Settings.plist), together with a cleanup action.
		/// </summary>
		private void UpdateFilesOfMobile()
		{
			// iOS only: FileHelper.SetIgnoreBackupEnvironment() kept the app's files out of the device backup.

			Session session;

			if (AppDelegateCommon.SharedInstance.Session == null)
			{
				session = FetchLatestSession();
			}
			else
			{
				session = AppDelegateCommon.SharedInstance.Session;
			}

			// The window check requires From before now and To at or after now. For example, a
			// holiday from yesterday to tomorrow returns here; one whose To passed an hour ago
			// does not.
			if (session != null && session.Holiday != null && session.Holiday.From < DateTime.Now && session.Holiday.To >= DateTime.Now)
			{
				return;
			}

			var workingDirectory = FileHelper.WorkingDirectory;
			var historyFilter = new Predicate<FileInfo>(f =>
				{
					// Compares the whole containing-directory path, so only files directly inside
					// json_history match, not files in deeper subfolders.
					return f.DirectoryName == Path.Combine(workingDirectory, "json_history");
				});
			var otherFilter = new Predicate<FileInfo>(f =>
				{
					var validExtensions = new[]
					{
						".json",
						".db",
						".db-shm",
						".db-wal"
					};
					// Extensions are lower-cased first, so ".DB" matches too. Settings.plist must
					// match by exact, case-sensitive name.
					return (validExtensions.Contains(f.Extension.ToLower()) || (f.Name == "Settings.plist"));
				});

			// Covers both groups, so this call sees every file either narrower pass below would
			// remove.
			var combinedFilter = new Predicate<FileInfo>(f => historyFilter(f) || otherFilter(f));

			var combinedAction = new Action(() =>
			{
				// The action first runs the error-report prompt. It then removes the history
				// files, passing RemoveInstructionHistory as that call's action, and then the
				// remaining data files. The action is handed to FileHelper rather than run here.
				ReportErrorAndlogs(-7);

				FileHelper.DeleteAllFiles(historyFilter, RemoveInstructionHistory);

				FileHelper.DeleteAllFiles(otherFilter);

			});

			FileHelper.DeleteAllFiles(combinedFilter, combinedAction);

		}

		public override void ViewDidLoad()
		{
			// The title is also the prefix of the appear log lines in ViewWillAppear and
			// ViewDidAppear.
			if (Device.IsBeta)
				this.Title = "sellaLinBeta";
			else
				this.Title = "OnBoard";

			base.ViewDidLoad();

			this.labiOSVersion.Hidden = true;

			// The progress bar takes the placeholder's place, as on the statistics screen.
			this.m_progressBar = new PortionProgressBarView(new CGRect(this.labPlaceHolder.Frame.Location, this.labPlaceHolder.Frame.Size));
			// The bar gets the placeholder's frame in the same superview, so it sits exactly where
			// the hidden label was. If the label has no superview, the bar is not added.
			this.labPlaceHolder.Superview?.AddSubview(this.m_progressBar);
			this.labPlaceHolder.Hidden = true;

			// Handlers are attached once, here. HandleBtnStartTouchUpInside removes and re-adds
			// its own during each tap.
			this.btnStart.TouchUpInside += this.HandleBtnStartTouchUpInside;
			this.btnLogOff.TouchUpInside += this.HandleBtnLogoffClicked;
			this.btnMoreMsg.TouchUpInside += HandleTouchUpInsideMoreMsg;
			this.btnVehicleDefectsMore.TouchUpInside += this.HandleTouchUpInsideBtnVehicleDefectsMore;
			this.btnStatisDetail.TouchUpInside += this.HandleStatisDetailTouchUpInside;

			// Runs on every load, so each launch outside a holiday hands the cleanup to
			// FileHelper.
			UpdateFilesOfMobile();
		}

		/// <summary>
		/// Asks only when a session is stored on the device. On OK, it looks for an error within
		/// the given day count. If one is found, it sends the log from 3000 lines before that error
		/// up to now, for the latest session's driver. Any exception is logged rather than thrown.
		/// </summary>
		private void ReportErrorAndlogs(int days)
		{
			try
			{
				var latestSession = FetchLatestSession();

				if (latestSession == null)
				{
					return;
				}

				AlertDialogPresenter.Confirm(
					"Restart Setup",
					"Error occurred last time. Do you want to submit this error along with log files to the server? It helps Dalvaria Support Team find the cause and resolve the problem. OK to submit, Cancel to skip. Note this message is to recover from crash, if you just uninstalled or reinstalled the App, it is likely to appear as well. In such case, please cancel.",
					() =>
				{
					var errSummaryOrNull = Logger.GetErrorIfAny(days);

					if (errSummaryOrNull != null)
					{
							int startLineNum = Math.Max(errSummaryOrNull.Id - 3000, 0);

						latestSession.SendLogAndError(Logger.GetLineTime(startLineNum), DateTime.UtcNow, latestSession.LoginInfo.DriverId);

						// The standing choice is asked only while none is saved. A reply of
						// "Always do" stores true and "Never do" stores false; any other reply
						// leaves it unset, so the question comes back next time.
						if (!CommonUtilSettings.Default.ErrorReportAndLogSubmission.HasValue)
						{
							AlertDialogPresenter.ShowMessage("Do you want to always do this in this browser?", "Always do", "Always Do", (decision) =>
				                {
								if (decision == "Always do")
								{
									CommonUtilSettings.Default.ErrorReportAndLogSubmission = true;
								}
								else if (decision == "Never do")
								{
									CommonUtilSettings.Default.ErrorReportAndLogSubmission = false;
								}
				                });
						}
					}


				}, null, null);
			}
			catch (Exception ex)
			{
				Logger.Error(LogSource, ex);
			}
		}

		/// <summary>
		/// Opens the chat in a 350×500 popover anchored at the message button inside innerView.
		/// </summary>
		private void HandleTouchUpInsideMoreMsg(object sender, EventArgs e)
		{
			if (this.m_popOver != null)
			{
				this.m_popOver.Dismiss(true);
			}

			var onlineMessageController = new WasteOnBoard.DORBENO.Chat.ChatViewController();

			this.m_popOver = new UIPopoverController(onlineMessageController);
			this.m_popOver.PopoverContentSize = new CGSize(350, 500);
			this.m_popOver.PresentFromRect(this.btnMoreMsg.Frame, this.innerView, UIPopoverArrowDirection.Any, true);
		}

		/// <summary>
		/// Dismisses any popover so it doesn't stay over the storyboard's inspection view, which is
		/// pushed onto the navigation stack.
		/// </summary>
		private void HandleTouchUpInsideBtnVehicleDefectsMore(object sender, EventArgs e)
		{
			if (this.m_popOver != null)
			{
				this.m_popOver.Dismiss(true);
			}

			Logger.Info(LogSource, "Before Vehicle View");
			var vehicleDefectsViewController = UIStoryboard.FromName("MainStoryboard", null).InstantiateViewController("VehicleInspectionView");
			Logger.Info(LogSource, "After Instantiate View");
			this.NavigationController.PushViewController(vehicleDefectsViewController, true);
		}

		/// <summary>
		/// The session stored last on this device, or null.
		/// </summary>
		private static Session FetchLatestSession()
		{
			// Reloads the stored list before reading it. Each null-conditional step turns a
			// missing list, item collection or entry into null instead of an exception.
			SessionManager.Instance.Load();
			return SessionManager.Instance.SessionInfoList?.InfoItems?.LastOrDefault()?.Session;
		}

		/// <summary>
		/// The driver chose to save the run's instructions ("Save Always" keeps the choice); the
		/// run then starts.
		/// </summary>
		private void SaveRouteData(int odometer, bool always, Route route)
		{
			// SaveRoute is true while ConfirmAndStartRun reads it, so that call skips the save
			// prompt and saves the session after starting, unless an earlier branch applies. For a
			// one-off Save, it goes back to null afterwards so the prompt returns next run.
			Device.Configuration.SaveRoute = true;
			this.ConfirmAndStartRun(odometer, route);
			if (!always)
				Device.Configuration.SaveRoute = null;
		}

		private void ProcessSaveAs(object sender, EventArgs e)
		{
			Logger.Info(LogSource, "Save Route pressed");
			// Saves the shown session on demand, from the Save Route bar button.
			SessionManager.Instance.SaveSession(this.Session);
		}

		private void ProcessShowAdvancedVir(object sender, EventArgs e)
		{
			// The bar's inspection icon opens the same view as the defects details button.
			this.HandleTouchUpInsideBtnVehicleDefectsMore(sender, e);
		}

		/// <summary>
		/// The driver confirmed the log off: the sheet's action ends the run and logs off.
		/// </summary>
		private void LogOffAndOnAction(int odometer, ActionSheetDelegate onAction)
		{
			// The odometer is only logged here; the action already captured its own copy in
			// ConfirmAndLogOff.
			Logger.Info(LogSource, "Log off with odometer {0}", odometer);
			onAction.RunAction();
		}

		/// <summary>
		/// Errors are logged rather than thrown, so a failed delete doesn't stop the cleanup that
		/// calls this.
		/// </summary>
		private static void RemoveInstructionHistory()
		{
			try
			{
				FileHelper.DeleteDirectorySafe(Path.Combine(FileHelper.WorkingDirectory, "json_history"));
			}
			catch (Exception ex)
			{
				Logger.Error(LogSource, ex);
			}
		}

		private static void RemoveSessionHistory()
		{
			try
			{
				FileHelper.DeleteDirectorySafe(Path.Combine(FileHelper.WorkingDirectory, "session_history"));
			}
			catch (Exception ex)
			{
				Logger.Error(LogSource, ex);
			}
		}

		private static void LogDeleteFile(FileHelper.DeleteSummary summary)
		{
			try
			{
				// Logs only when at least one file was deleted.
				if (summary.AmoutOfFiles != 0)
				{
					Logger.Info(LogSource, "Delete the old file in root directory. NumOfFiles={0}, TotalOfSize={1}", summary.AmoutOfFiles, summary.BytesOfDeletedFiles);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(LogSource, ex);
			}
		}

		/// <summary>
		/// Shows the summary for this screen's session in a 320×320 popover, arrow pointing down at
		/// the statistics button.
		/// </summary>
		private void HandleStatisDetailTouchUpInside(object sender, EventArgs e)
		{
			if (this.m_popOver != null)
			{
				this.m_popOver.Dismiss(true);
			}

			var podController = new SummaryViewController();
			podController.Session = this.Session;

			this.m_popOver = new UIPopoverController(podController);
			this.m_popOver.PopoverContentSize = new CGSize(320, 320);
			this.m_popOver.PresentFromRect(this.btnStatisDetail.Frame, this.innerView, UIPopoverArrowDirection.Down, true);
		}

		public override void ViewWillAppear(bool animated)
		{
			base.ViewWillAppear(animated);

			Logger.Info(LogSource, this.Title + " view will appear.");
		}

		public override void ViewDidAppear(bool animated)
		{
			base.ViewDidAppear(animated);
			Logger.Info(LogSource, this.Title + " view did appear.");

			// Any keyboard left on the finish-odometer field is dismissed when the screen
			// reappears.
			this.txtFinishOdometer.ResignFirstResponder();
		}

		public override void ViewDidLayoutSubviews()
		{
			base.ViewDidLayoutSubviews();

			// One-time setup at the first layout pass, when the loading indicator already has its
			// laid-out frame.
			if (this.m_virAlreadyLoaded == false)
			{
				if (this.m_progressBar.IfUninitiated == true)
				{
					// The bar takes the indicator's width only while it is still uninitiated.
					this.m_progressBar.PortionWidth = this.activityLoading.Frame.Width;
				}

				// Start and log off are hidden with the spinner showing. Assigning Session just
				// below runs UpdateView, which hides the spinner and shows both buttons again when
				// no run is found.
				this.activityLoading.Hidden = false;

				this.btnStart.Hidden = true;
				this.btnLogOff.Hidden = true;

				// The home's session is the one whose run has started (none before the start of run).
				this.Session = AppDelegateCommon.SharedInstance.Session?.IsRunStarted == true ? AppDelegateCommon.SharedInstance.Session : null;
				// A run that goes on (a recovered session) keeps its break and log-off buttons.
				if (this.Session != null)
				{
					this.activityLoading.Hidden = true;
					this.btnStart.Hidden = this.btnLogOff.Hidden = false;
				}

				this.m_virAlreadyLoaded = true;

				// Compares the configured device id with the logged-in vehicle's MDT number,
				// ignoring case. On a mismatch, the driver can continue, or cancel to fire the
				// log-off button's handler and log the session off.
				if (ConfigManager.Instance.Configs.AlertVehicle)
				{
					try
					{
						// The device's id stands for the GPRS device's IMEI, and the number of the
						// device the vehicle has (its MDT number) for the vehicle's.
						var imei = ConfigManager.Instance.Configs.DeviceId;
						// Reads the app's session whether or not its run started. A null session
						// or vehicle throws into the catch below, which shows the message.
						var vehicle = AppDelegateCommon.SharedInstance.Session.LoginVehicle;
						var expected = vehicle.MDTNo;

						if (!string.Equals(imei, expected, StringComparison.InvariantCultureIgnoreCase))
						{
							AlertDialogPresenter.Confirm("Wrong Vehicle", string.Format("You've logged in vehicle {0}, but the connected GPRS device belongs to vehicle {1}. Do you want to continue?", expected, imei), () => { }, () => { this.btnLogOff.SendActionForControlEvents(UIControlEvent.TouchUpInside); AppDelegateCommon.SharedInstance.Session.LogOff(false, true); }, null, null);
						}
					}
					catch (Exception ex)
					{
						// Null-conditional access keeps building the message from failing on a
						// missing session or vehicle.
						var msg = string.Format("Vehicle {0}: {1}", AppDelegateCommon.SharedInstance.Session?.LoginVehicle?.TruckNo, ex.Message);

						Logger.Warn(LogSource, msg);
						AlertDialogPresenter.ShowMessage("Check IMEI Number", msg);
					}
				}
			}
		}

		public override void ViewDidUnload()
		{
			base.ViewDidUnload();

			ReleaseDesignerOutlets();
		}

		/// <summary>
		/// Redraws from Session. With none, only start and log off show, start reads as the route
		/// action, and the right bar button and back button are removed. With one, it fills the
		/// summary and counts, sizes the panels and rebuilds the bar buttons.
		/// </summary>
		private void UpdateView()
		{
			if (this.Session == null)
			{
				this.activityLoading.Hidden = true;
				this.btnStart.Hidden = false;
				this.btnLogOff.Hidden = false;

				this.viewStatistics.Hidden = true;
				this.viewSummary.Hidden = true;
				this.viewOperations.Hidden = true;

				// Every state first gets the break title. The Normal title is then overwritten
				// with the route action, so the other states keep the break wording.
				this.SetBtnStartBreakTitle();
				this.btnStart.SetTitle(ActionStartRoute, UIControlState.Normal);

				this.NavigationItem.LeftBarButtonItem = null;
				this.NavigationItem.RightBarButtonItem = null;

				this.NavigationItem.SetHidesBackButton(true, false);
			}
			else
			{
				// Statistics are shown only while the run is started.
				this.viewStatistics.Hidden = !this.Session.IsRunStarted;
				this.viewSummary.Hidden = false;

				// A null or empty route number shows as "n/a".
				this.labShiftNum.Text = this.Session.LoginInfo.RouteShiftNum;
				this.labDriverName.Text = this.Session.DriverName;
				this.labRouteNum.Text = string.IsNullOrEmpty(this.Session.LoginInfo.RouteNum) ? "n/a" : this.Session.LoginInfo.RouteNum;
				this.labServerType.Text = EnumDescriptionAttribute.TextOf(this.Session.ServerType);

				// Time and date both come from RunStartTime, as 24-hour time and as day/month.
				this.labStartTime.Text = string.Format("{0:HH:mm}", this.Session.RunStartTime);
				this.labRegoNum.Text = this.Session.TruckPlateNumber;
				this.labRunDate.Text = string.Format("{0:dd/MM}", this.Session.RunStartTime);
				this.labAlphaBeta.Text = this.Session.Depots?.FirstOrDefault()?.Name;

				// A completed inspection shows "No Defects" in black with the details button
				// visible; otherwise "Not Completed" shows in red with the button hidden.
				this.labVehicleDefectsStatus.Text = this.Session.VirCompleted == true ? "No Defects" : "Not Completed";
				this.labVehicleDefectsStatus.TextColor = this.Session.VirCompleted == true ? UIColor.Black : UIColor.Red;
				this.btnVehicleDefectsMore.Hidden = !this.Session.VirCompleted;

				var progress = this.Session.Statistics;

				// Job counts come from the statistics whose Updated event triggers this redraw.
				// Tip visits and fuel stops are counted from the session's record lists instead.
				this.labSiteCompleted.Text = progress.Jobs.CompletedCount.ToString();
				this.labSiteFailed.Text = progress.Jobs.FailedCount.ToString();
				this.labSitePending.Text = progress.Jobs.PendingCount.ToString();
				this.labSiteScheduled.Text = progress.Jobs.ScheduledCount.ToString();
				this.labTotalTipVisits.Text = this.Session.TipRecords.Count.ToString();
				this.labTotalWeightTipped.Text = progress.TotalWeightTipped.ToString();
				this.labTotalFuelStops.Text = this.Session.FuelStopRecords.Count.ToString();

				// When board ids are shown, the device id takes the place of the first depot's
				// name.
				this.labAlphaBeta.Text = Device.Configuration.ShowBoardId ? CommonUtilSettings.Default.deviceId : this.Session.Depots?.FirstOrDefault()?.Name;

				// With no defects-from date, the panel is hidden. With one, the comparison uses
				// calendar dates only, so on that day the panel shows whatever the time.
				if (this.Session.VehicleDefectsFrom == null)
				{
					this.viewVehicleDefects.Hidden = true;
				}
				else
				{
					this.viewVehicleDefects.Hidden = false;

					// The defects panel stays hidden until that day.
					if (DateTime.Now.Date < this.Session.VehicleDefectsFrom.Value.Date)
					{
						this.viewVehicleDefects.Hidden = true;
					}
				}

				// A taller summary of 190 is used when the board id is shown or the defects panel
				// is visible. The statistics then start at y 190 and the operations panel is
				// centred at y 374.5. Otherwise both use 152, and the operations panel keeps its
				// position.
				if (Device.Configuration.ShowBoardId == true || this.viewVehicleDefects.Hidden == false)
				{
					var viewSummaryF = viewSummary.Frame;
					viewSummaryF.Height = 190;
					viewSummary.Frame = viewSummaryF;

					var viewStatisF = viewStatistics.Frame;
					viewStatisF.Y = 190;
					viewStatistics.Frame = viewStatisF;

					this.viewOperations.Center = new CGPoint(this.viewOperations.Center.X, 374.5f);
					this.viewOperations.Hidden = false;
				}
				else
				{
					var viewSummaryF = viewSummary.Frame;
					viewSummaryF.Height = 152;
					viewSummary.Frame = viewSummaryF;

					var viewStatisF = viewStatistics.Frame;
					viewStatisF.Y = 152;
					viewStatistics.Frame = viewStatisF;

					this.viewOperations.Hidden = false;
				}

				// The log-off panel follows ShowAdvancedVir, meaning the version label's
				// visibility.
				if (this.ShowAdvancedVir)
				{
					this.viewLogOff.Hidden = false;
				}
				else
				{
					this.viewLogOff.Hidden = true;
				}

				this.SetBtnStartBreakTitle();
				this.btnLogOff.SetTitle(string.Format("Log off {0}", this.Session.DriverName), UIControlState.Normal);

				this.NavigationItem.SetHidesBackButton(false, false);

				// Both bar buttons are built fresh on every redraw, each with its own handler
				// subscription.
				var saveAsToolBarButton = new UIBarButtonItem("Save Route", UIBarButtonItemStyle.Plain, ProcessSaveAs);
				var imageView = new UIImageView(new CGRect(0, 0, 35, 35));
				imageView.Image = UIImage.FromBundle("advance_vir");

				var virRightToolBarButton = new UIBarButtonItem(imageView);

				virRightToolBarButton.Clicked += ProcessShowAdvancedVir;

				bool showVir = this.ShowAdvancedVir;
				bool showSaveAs = this.Session.AllowSaveRouteData;

				var buttons = new List<UIBarButtonItem>();

				if (showVir)
				{
					buttons.Add(virRightToolBarButton);
				}

				if (showVir && showSaveAs)
				{
					this.NavigationItem.SetRightBarButtonItems(buttons.ToArray(), animated: true);
				}
				else
				{
					// With only one of the two wanted, that button is set alone; with neither, the
					// right side is cleared.
					if (showVir)
					{
						this.NavigationItem.SetRightBarButtonItem(virRightToolBarButton, animated: true);
					}
					else if (showSaveAs)
					{
						this.NavigationItem.SetRightBarButtonItem(saveAsToolBarButton, animated: true);
					}
					else
					{
						this.NavigationItem.RightBarButtonItem = null;
					}

				}

			}
		}

		private void HandleBtnStartTouchUpInside(object sender, EventArgs e)
		{
			// The handler removes itself and queues its re-attachment on the main thread, so it
			// can't be entered again until this call has returned.
			this.btnStart.TouchUpInside -= this.HandleBtnStartTouchUpInside;
			this.BeginInvokeOnMainThread(() => this.btnStart.TouchUpInside += this.HandleBtnStartTouchUpInside);

			// With no run shown, the flow is the holiday check, then the start-run checklist, then
			// route selection from the checklist's Done, then ConfirmAndStartRun.
			if (this.Session == null)
			{
				// FromResult gives an already completed, never faulted task. With
				// ExecuteSynchronously, the continuation runs straight away on the calling thread.
				System.Threading.Tasks.Task.FromResult(
					AppDelegateCommon.SharedInstance.Session?.Holiday)
					.ContinueWith((t) =>
						{
							if (t.IsFaulted == false)
							{

								// Any holiday set on the session, whatever its dates, blocks the
								// start and shows its end date and message.
								if (t.Result != null)
								{
									AlertDialogPresenter.ShowMessage(string.Format("Holiday Until {0}", t.Result.To.ToString("dd/MM/yyyy")), t.Result.Msg);
									return;
								}

								Logger.Info(LogSource, "Go to route selection view");

								var checklist = new LoginChecklistController(false) { Session = AppDelegateCommon.SharedInstance.Session, CheckItemGroups = AppDelegateCommon.SharedInstance.Session.StartRunChecklist };
								checklist.Done += (cs, ce) =>
							{
								var routes = AppDelegateCommon.SharedInstance.Session.Routes ?? new List<Route>();
								// Routes are listed by display name and shift number. A null route
								// list becomes empty, so the picker still opens.
								var routeView = new SimpleListViewController(routes.Select(x => new SimpleListViewController.Item(x.DisplayName, x.ShiftNumber)), null);

								routeView.Done += (rs, re) =>
								{
									// The selected index is bounds-checked. An out-of-range index,
									// as with no selection, gives null and only a warning, and no
									// run starts.
									var r = routeView.SelectedIndex >= 0 && routeView.SelectedIndex < routes.Count ? routes[routeView.SelectedIndex] : null;

									if (r == null)
									{
										Logger.Warn(LogSource, "No route given!");
									}
									else
									{
										Logger.Info(LogSource, "Route {0} with {1} points was selected.", r.Number, r.JobSections.Count);

										// The checklist odometer is used only when start
										// kilometres are enabled; otherwise 0 is passed. The route starts with the run.
										this.ConfirmAndStartRun(Device.Configuration.DisableStartOdoMeter == false ? checklist.Odometer : 0, r);
									}

								};


								this.NavigationController.PushViewController(routeView, true);
							
						};

							this.NavigationController.PushViewController(checklist, true);

							// Runs in the background while the checklist shows and is not awaited.
							// It refreshes the logged-in vehicle and copies the session's current
							// odometer into its kilometreage.
							System.Threading.Tasks.Task.Run(() =>
							{
								var vehicle = AppDelegateCommon.SharedInstance.Session.LoginVehicle;
								vehicle?.Refresh();
								if (vehicle != null) vehicle.Kilometreage = AppDelegateCommon.SharedInstance.Session.CurrentOdoMeter;
							});

								
							}
							else
							{
								this.activityLoading.StopAnimating();
						}
					}, System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously);
			}
			else
			{
				// Jobs still pending need confirmation before the route is finished;
				// otherwise the run starts with odometer 0.
				if (this.Session.Statistics.Jobs.PendingCount > 0)
				{
					// Confirming finishes the app session's run without an odometer and redraws.
					// Declining changes nothing.
					AlertDialogPresenter.Confirm(
						"Unfinished job",
						"There are still jobs left unfinished. Are you sure you want to end these jobs and end route?",
						() =>
						{
							AppDelegateCommon.SharedInstance.Session.FinishRun(null);
							UpdateView();
						}, null, null);
				}
				else
				{
					this.ConfirmAndStartRun(0);
				}
			}
		}

		/// <summary>
		/// True exactly when the version label is visible. UpdateView uses it for the log-off panel
		/// and the inspection bar button.
		/// </summary>
		public bool ShowAdvancedVir
		{
			get 
			{
				return this.labVersion.Hidden == false;
			}
		}

		/// <summary>
		/// Takes the first matching branch. An end-of-run inspection process ends the run and stays
		/// here. An out-of-range odometer, when start odometer is on, shows the range and pops
		/// back. A save-enabled session with no stored save choice asks first. Otherwise the route
		/// and run start. It is called with the checklist odometer after route selection, and with
		/// 0 from the start button during a run.
		/// </summary>
		private void ConfirmAndStartRun(int odometer, Route route = null)
		{
			// Both values are read once on entry. A save chosen in the prompt reaches the last
			// branch through SaveRouteData, which calls this method again with SaveRoute set.
			var saveRouteEnabled = Session != null && Session.AllowSaveRouteData;
			var saveRoute = Device.Configuration.SaveRoute;

			// With an inspection at the end of the run, the run is ended and the screen stays here so defects can
			// be completed, whatever the odometer.
			if (Device.Configuration.VIRProcess == VIRProcess.BasicStartAndEnd || Device.Configuration.VIRProcess == VIRProcess.EnhancedStartAndEnd)
			{
				Logger.Info(LogSource, "Stay for vehicle defect completion");
				AppDelegateCommon.SharedInstance.Session.EndRun();
				this.Session = AppDelegateCommon.SharedInstance.Session;
				UpdateView();
			}
			else if (Device.Configuration.DisableStartOdoMeter == false && this.ConfirmInputViewController.IsOdoInValid(odometer))
			{
				// The range comes from the shared confirmation controller, the same one log off
				// uses.
				new UIAlertView(
					null,
					string.Format("Odo reading should be from {0} to {1}.", ConfirmInputViewController.OdometerMIN, this.ConfirmInputViewController.OdometerMAX),
					null,
					"Confirm",
					null)
					.Show();

				// Start is shown again and the top screen is popped, so the driver can retry.
				this.btnStart.Hidden = false;
				this.NavigationController.PopViewControllerAnimated(true);
			}
			else if (saveRouteEnabled && !saveRoute.HasValue)
			{
				// Cancel only shows the start button again. Save or Save Always goes through
				// SaveRouteData.
				AlertDialogPresenter.ChooseSingle(
					"Save Route",
					"Do you wish to save the instructions produced during the shift?", 
					new[] {
					"Cancel",
					"Save",
					"Save Always" },
					b =>
					{
						if (b != "Cancel")
						{
							SaveRouteData(odometer, b == "Save Always", route);
						}
						else
						{
							this.btnStart.Hidden = false;
						}
					});
			}
			else
			{
				// The route is started before the run. With start odometer disabled, the run gets
				// no reading.
				if (route != null)
					AppDelegateCommon.SharedInstance.Session.StartRoute(route);
				if (Device.Configuration.DisableStartOdoMeter == false)
				{
					AppDelegateCommon.SharedInstance.Session.StartRun(Convert.ToInt32(odometer), startTime: DateTime.Now);
				}
				else
				{
					AppDelegateCommon.SharedInstance.Session.StartRun(null, startTime: DateTime.Now);
				}

				// Assigning Session subscribes to the new statistics and redraws through
				// UpdateView.
				this.Session = AppDelegateCommon.SharedInstance.Session;

				this.btnLogOff.Hidden = false;
				this.btnStart.Hidden = false;

				this.txtFinishOdometer.Text = null;

				this.NavigationController.PopViewControllerAnimated(true);

				if (saveRoute == true)
				{
					// we don't need a return value here, we just want the side-effect of putting the instructions in the
					// driver folder
					SessionManager.Instance.SaveSession(this.Session);
				}
			}
		}

		/// <summary>
		/// Sets the same title for every control state. It is End Break while the current driver is
		/// in a break, otherwise Start Break, including when there is no session.
		/// </summary>
		private void SetBtnStartBreakTitle()
		{
			this.btnStart.SetTitle(this.Session != null && this.Session.DriversTeam.DriverInBreak ? ActionEndBreak : ActionStartBreak, UIControlState.Disabled);
			this.btnStart.SetTitle(this.Session != null && this.Session.DriversTeam.DriverInBreak ? ActionEndBreak : ActionStartBreak, UIControlState.Normal);
			this.btnStart.SetTitle(this.Session != null && this.Session.DriversTeam.DriverInBreak ? ActionEndBreak : ActionStartBreak, UIControlState.Selected);
			this.btnStart.SetTitle(this.Session != null && this.Session.DriversTeam.DriverInBreak ? ActionEndBreak : ActionStartBreak, UIControlState.Application);
			this.btnStart.SetTitle(this.Session != null && this.Session.DriversTeam.DriverInBreak ? ActionEndBreak : ActionStartBreak, UIControlState.Highlighted);
			this.btnStart.SetTitle(this.Session != null && this.Session.DriversTeam.DriverInBreak ? ActionEndBreak : ActionStartBreak, UIControlState.Reserved);
		}

		/// <summary>
		/// If a team break start time is recorded, the break is registered for the team. Otherwise,
		/// if the current driver is in a break, a break is started for the selected drivers. The
		/// button title follows afterwards.
		/// </summary>
		private void StartBreak()
		{
			if (AppDelegateCommon.SharedInstance.Session.DriversTeam.CurrentBreakStartTime.HasValue)
			{
				//Send a JSON message to Central
				AppDelegateCommon.SharedInstance.Session.DriversTeam.BreakRegistration(AppDelegateCommon.SharedInstance.Session.DriversTeam.CurrentBreakIsAtHomeBase);
				Logger.Info(LogSource, "Break message {0} sent to Central", "TeamBreakStart");
			}
			else
			{
				if (AppDelegateCommon.SharedInstance.Session.DriversTeam.DriverInBreak)
				{
					//Send a JSON message to Central
					AppDelegateCommon.SharedInstance.Session.DriversTeam.StartBreakForSelectedDrivers(AppDelegateCommon.SharedInstance.Session.DriversTeam.CurrentBreakIsAtHomeBase);
					Logger.Info(LogSource, "Break message {0} sent to Central", "DriverBreakStart");
				}
			}

			Logger.Info(LogSource, "StartBreak ended");

			this.SetBtnStartBreakTitle();
		}

		/// <summary>
		/// Without a team break start time, all breaks are ended. A confirmation comes first only
		/// when one is requested and the team has more than one valid driver.
		/// </summary>
		private void EndBreak(bool showConfirmation, string driverNamesHavingABreak)
		{
			Action endBreakAction = () =>
				{
					if (AppDelegateCommon.SharedInstance.Session.DriversTeam.CurrentBreakStartTime.HasValue == false)
					{
						if (showConfirmation && AppDelegateCommon.SharedInstance.Session.DriversTeam.QuantityValidDrivers > 1)
						{
							AlertDialogPresenter.Confirm(
								"Ending Team Break",
								"Are you sure that you would like to end the Team Break? This will end the break for all team members.",
								() =>
								{
									//Send a JSON message to Central
									AppDelegateCommon.SharedInstance.Session.DriversTeam.EndAllBreaks();
									Logger.Info(LogSource, "Break message {0} sent to Central", "TeamBreakEnd");
								});
						}
						else
						{
							//Send a JSON message to Central
							AppDelegateCommon.SharedInstance.Session.DriversTeam.EndAllBreaks();
							Logger.Info(LogSource, "Break message {0} sent to Central", "TeamBreakEnd");
						}
					}
					else
					{
						if (AppDelegateCommon.SharedInstance.Session.DriversTeam.DriverInBreak == false)
						{
							//Send a JSON message to Central
							AppDelegateCommon.SharedInstance.Session.DriversTeam.EndBreaks(new List<Driver> { AppDelegateCommon.SharedInstance.Session.DriversTeam.CurrentDriver });
							Logger.Info(LogSource, "Break message {0} sent to Central", "DriverBreakEnd");
						}
					}
				};

			// A null name list ends the break at once. Otherwise the names are shown in a
			// confirmation, and the end runs only on OK.
			if (driverNamesHavingABreak == null)
			{
				this._endBreakErrorMessageShown = true;
				endBreakAction();
			}
			else
			{
				AlertDialogPresenter.Confirm("Breaking Supervisor", driverNamesHavingABreak, endBreakAction, () => this._endBreakErrorMessageShown = true);
			}

			// Logging and retitling happen as soon as any prompt is shown, not after the driver
			// answers it.
			Logger.Info(LogSource, "EndTeamBreak ended");

			this.SetBtnStartBreakTitle();
		}

		/// <summary>
		/// One-shot handler: it unsubscribes itself on first call, then shows a no-connection
		/// message on the main thread if the end failed.
		/// </summary>
		void DriversTeam_TeamBreakEnded(object sender, Dalvaria.WasteOnBoard.Model.DriversTeam.TeamBreakResultEventArgs e)
		{
			Logger.Info(LogSource, "DriversTeam_TeamBreakEnded - {0}, {1}", e.IsSucces, e.AtHomeBase);

			AppDelegateCommon.SharedInstance.Session.DriversTeam.TeamBreakEnded -= this.DriversTeam_TeamBreakEnded;

			BeginInvokeOnMainThread(() =>
			{
				if (e.IsSucces == false)
				{
					AlertDialogPresenter.ShowMessage("Team Break End failed", DriversTeamModel.NoInternetConnection);
				}
			});
		}

		/// <summary>
		/// One-shot like the team handler: it unsubscribes, then reports a failed driver break end
		/// on the main thread.
		/// </summary>
		void DriversTeam_DriverBreakEnded(object sender, Dalvaria.WasteOnBoard.Model.DriversTeam.DriverBreakResultEventArgs e)
		{
			Logger.Info(LogSource, "DriversTeam_DriverBreakEnded - {0}, {1}", e.IsSucces, e.AtHomeBase);

			AppDelegateCommon.SharedInstance.Session.DriversTeam.DriverBreakEnded -= this.DriversTeam_DriverBreakEnded;

			BeginInvokeOnMainThread(() =>
			{
                if (e.IsSucces == false)
				{
					AlertDialogPresenter.ShowMessage("Driver Break End failed", DriversTeamModel.NoInternetConnection);
				}
			});
		}

		/// <summary>
		/// When kilometres must be confirmed, the shared confirmation screen is pushed. Confirm
		/// pops it and asks whether to continue, with Yes going to PerformLogoff. Cancel pops it
		/// and stops the spinner. Otherwise it logs off at once.
		/// </summary>
		private void HandleBtnLogoffClicked(object sender, EventArgs e)
		{
			if (this.ConfirmInputViewController.ConfirmInputViewController_KM == true)
			{
				var continueLogoff = new Action(() =>
					{
						var alertController2 = UIAlertController.Create("Confirmation", "Do you want to continue with log off?", UIAlertControllerStyle.Alert);
						alertController2.AddAction(UIAlertAction.Create("Yes", UIAlertActionStyle.Default, action => this.PerformLogoff()));
						alertController2.AddAction(UIAlertAction.Create("No", UIAlertActionStyle.Cancel, action => { }));

						this.PresentViewController(alertController2, animated: true, completionHandler: null);
				});

				var confirmInputViewController = this.ConfirmInputViewController;

				// Callbacks are assigned, not added, so the shared controller holds only this
				// tap's handlers.
				confirmInputViewController.ConfirmAndContinue = () =>
					{
						this.NavigationController.PopViewControllerAnimated(animated: true);
						continueLogoff();
					};

				confirmInputViewController.CancelAndReturn = () =>
					{
						this.NavigationController.PopViewControllerAnimated(animated: true);
						this.activityLoading.StopAnimating();
					};

				this.NavigationController.PushViewController(confirmInputViewController, animated: true);
			}
			else
			{
				this.PerformLogoff();
			}
		}
		/// <summary>
		/// Uses whatever kilometres the shared confirmation screen last confirmed. The log-off
		/// panel is re-enabled on the next main-loop turn.
		/// </summary>
		private void PerformLogoff()
		{
			this.ConfirmAndLogOff(this.ConfirmInputViewController.ConfirmedKM);
			this.BeginInvokeOnMainThread(() => this.viewLogOff.UserInteractionEnabled = true);		
		}
	
		/// <summary>
		/// Builds the log-off action and a cancel sheet. The action finishes the run, passing the
		/// odometer only for a manual end-of-route odometer, then logs off, redraws, offers an
		/// error report, cleans files and replaces the stack with login. The cancel sheet, shown
		/// after No, can still run that action or restore the buttons.
		/// </summary>
		private void ConfirmAndLogOff(int odometer)
		{
			ActionSheetDelegate onActionAction = new ActionSheetDelegate(
				null,
				confirmOption => this.viewLogOff.UserInteractionEnabled = true,
				() =>
				{
					if (Device.Configuration.EndOdoMeterOnRoute == EndRouteProcess.ManualOdometer)
					{
						AppDelegateCommon.SharedInstance.Session.FinishRun(odometer);
					}
					else
					{
						AppDelegateCommon.SharedInstance.Session.FinishRun(null);
					}

					AppDelegateCommon.SharedInstance.Session.LogOff(false, true);

					this.activityLoading.StopAnimating();

					this.btnStart.Hidden = false;
					this.btnLogOff.Hidden = false;

					UpdateView();

					// AutoSendErrorLogDays is unwrapped with Value, so it has to be set when this
					// action runs.
					ReportErrorAndlogs(Device.Configuration.AutoSendErrorLogDays.Value);

                    UpdateFilesOfMobile();

					// Setting the stack to just the login view drops this screen and everything
					// under it.
					var driverLoginController = new LoginView();
					NavigationController.SetViewControllers(new UIViewController[] { driverLoginController }, true);
				});

			ActionSheetDelegate onCancelAction = new ActionSheetDelegate(
				null,
				null,
				() => LogOffAndOnAction(odometer, onActionAction),
				() =>
				{
					this.viewLogOff.UserInteractionEnabled = true;
					this.activityLoading.StopAnimating();
					this.btnStart.Hidden = false;

					Logger.Info(LogSource, "<Loggoff Cancel Button> has been pressed!!");
				});

			// With no session the app goes straight to driver login, else it logs off (asking first where the
			// configuration says so); the app's session, as the home holds one only once its run started.
			// The first commit also skipped the log-off for a chat-only board with its daily schedule off.
			if (AppDelegateCommon.SharedInstance.Session == null)
			{
				var driverLoginController = new LoginView();
				NavigationController.SetViewControllers(new UIViewController[] { driverLoginController }, true);
			}
			else if (Device.Configuration.AskBeforeExit == false)
			{
				// With no prompt configured, the run is finished and logged off at once. This path
				// skips the redraw, error report and file cleanup that the action path does.
				AppDelegateCommon.SharedInstance.Session.FinishRun(Device.Configuration.EndOdoMeterOnRoute == EndRouteProcess.ManualOdometer ? (int?)odometer : null);

				AppDelegateCommon.SharedInstance.Session.LogOff(false, true);

				var driverLoginController = new LoginView();
				NavigationController.SetViewControllers(new UIViewController[] { driverLoginController }, true);
			}
			else
			{
				// Yes runs the log-off action. No shows the cancel sheet in the log-off panel,
				// from which the driver can still log off.
				AlertDialogPresenter.ChooseSingle("Log off", "Would you really like to logout?", new[] { "Yes", "No" },
					b =>
					{
						if (b == "Yes")
						{
							LogOffAndOnAction(odometer, onActionAction);
						}
						else
						{
							Logger.Info(LogSource, "<Loggoff Cancel Button - No?> has been pressed!!");
							onCancelAction.ShowItInCurrentView(this.viewLogOff);
						}
					});
			}
		}


	}
	
}
