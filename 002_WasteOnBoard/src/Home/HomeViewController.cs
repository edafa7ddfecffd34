using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Foundation;
using MonoTouch.Dialog;
using UIKit;
using Dalvaria.WasteOnBoard.DataAccess;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Settings;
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
		private const string ActionStartBreak = "Start Break";
		private const string ActionEndBreak = "End Break";
		private const string ActionStartRoute = "Start route";
		private const string ActionEndRoute = "End route";
		private const string ActionConfirmJobsLeft = "Confirm Jobs Left";

		private const string LogSource = "HomeViewController";

		private bool m_virAlreadyLoaded = false;
		private MyCardsView m_cardsView = null;
		private UIPopoverController m_popOver = null;
		private PortionProgressBarView m_progressBar = null;

		private bool _endBreakErrorMessageShown;

		public HomeViewController()
		{
		}

		private void UpdateFilesOfMobile()
		{
			FileHelper.SetIgnoreBackupEnvironment();

			Session session;

			if (Global.CurrentDatabase == null)
			{
				session = SessionAccess.Fetch(Config.Instance.DeviceGuid);
			}
			else
			{
				session = SessionAccess.Fetch(Global.CurrentDatabase);
			}

			// A holiday that covers the current moment skips all file tidying and the error-log
			// offer; From is exclusive and To inclusive.
			if (session != null && session.Holiday != null && session.Holiday.From < DateTime.Now && session.Holiday.To >= DateTime.Now)
			{
				return;
			}

			var workingDirectory = FileManager.DefaultManager.CurrentDirectoryPath;
			var historyFilter = new Predicate<FileInfo>(f =>
				{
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
					// The extension check ignores case, but Settings.plist must match its name
					// exactly.
					return (validExtensions.Contains(f.Extension.ToLower()) || (f.Name == "Settings.plist"));
				});

			var combinedFilter = new Predicate<FileInfo>(f => historyFilter(f) || otherFilter(f));

			var combinedAction = new Action(() =>
			{
				// The offer to send logs is made before the history and data files are deleted,
				// with -7 passed as the day window.
				ReportErrorAndlogs(-7);

				// History files go first and then the whole history folder is removed, so the
				// second pass only sees root data files and Settings.plist.
				FileHelper.DeleteAllFiles(historyFilter, RemoveInstructionHistory);

				FileHelper.DeleteAllFiles(otherFilter);

			});

			// The combined action only runs through DeleteAllFiles, so the error-log offer and the
			// two narrower deletions happen together or not at all, based on whether any history
			// or data file matches.
			FileHelper.DeleteAllFiles(combinedFilter, combinedAction);

		}

		public override void ViewDidLoad()
		{
			if (!Global.Current.IsAppStableVersion)
				this.Title = "sellaLinBeta";
			else
				this.Title = "OnBoard";

			// UpdateFilesOfMobile runs after base setup and button wiring, so the error-log prompt
			// appears over a loaded view.
			base.ViewDidLoad();

			this.labiOSVersion.Hidden = true;

			this.btnMoreMsg.TouchUpInside += HandleTouchUpInsideMoreMsg;
			this.btnVehicleDefectsMore.TouchUpInside += this.HandleTouchUpInsideBtnVehicleDefectsMore;

			UpdateFilesOfMobile();
		}

		private void ReportErrorAndlogs(int days)
		{
			try
			{
				// With no stored session there is no driver to upload under, so nothing is
				// offered.
				var latestSession = SessionAccess.FetchLatestSession();

				if (latestSession == null)
				{
					return;
				}

				AlertDialogPresenter.Confirm(
					"Restart Setup",
					"Error occurred last time. Do you want to submit this error along with log files to the server? It helps Dalvaria Support Team find the cause and resolve the problem. OK to submit, Cancel to skip. Note this message is to recover from crash, if you just uninstalled or reinstalled the App, it is likely to appear as well. In such case, please cancel.",
					() =>
				{
					var errSummaryOrNull = ErrLog.GetErrorIfAny(days);

					if (errSummaryOrNull != null)
					{
							// Uploading starts up to 3000 lines before the first error line,
							// clamped at zero; an error at line 1200 starts at 0, one at line 5000
							// starts at 2000.
							int startLineNum = Math.Max(errSummaryOrNull.ErrorLaterThanDate.LineNum - 3000, 0);

						FileUploader.StartUpload(latestSession.Driver, LogType.Error, new[] { FileHelper.ErrLogFileName, FileHelper.ErrLogFileName + ".bak" }, null, startLineNum, null, true);

						// The follow-up question is asked only while the preference is still
						// unset; any answer other than the two known labels leaves it unset, so it
						// is asked again next time.
						if (!Config.Instance.ErrorReportAndLogSubmission.HasValue)
						{
							AlertDialogPresenter.ShowMessage("Do you want to always do this in this browser?", "Always do", "Always Do", (decision) =>
				                {
								if (decision == "Always do")
								{
									Config.Instance.ErrorReportAndLogSubmission = true;
								}
								else if (decision == "Never do")
								{
									Config.Instance.ErrorReportAndLogSubmission = false;
								}
				                });
						}
					}


				}, null, null);
			}
			catch (Exception ex)
			{
				LogHelper.Error(LogSource, ex.Message);
			}
		}

		private void HandleTouchUpInsideMoreMsg(object sender, EventArgs e)
		{
			// Only one popover is kept; the old one is dismissed before the field is replaced.
			if (this.m_popOver != null)
			{
				this.m_popOver.Dismiss(true);
			}

			var onlineMessageController = Global.MainStoryboard.InstantiateViewController("DetailFromMsg") as MessageListController;
			onlineMessageController.TypeToShow = MessageListController.OnlineType.Message;

			this.m_popOver = new UIPopoverController(onlineMessageController);
			this.m_popOver.PopoverContentSize = new SizeF(350, 500);
			this.m_popOver.PresentFromRect(this.btnMoreMsg.Frame, this.innerView, UIPopoverArrowDirection.Any, true);
		}

		private void HandleTouchUpInsideBtnVehicleDefectsMore(object sender, EventArgs e)
		{
			if (this.m_popOver != null)
			{
				this.m_popOver.Dismiss(true);
			}

			LogHelper.Info(LogSource, "Before Vehicle View");
			var vehicleDefectsViewController = Global.MainStoryboard.InstantiateViewController("VehicleInspectionView");
			LogHelper.Info(LogSource, "After Instantiate View");
			this.NavigationController.PushViewController(vehicleDefectsViewController, true);
		}

		private static void RemoveInstructionHistory()
		{
			try
			{
				FileManager.DefaultManager.RemoveForDirectory(Path.Combine(Global.GetWorkingDirectory(), Global.FolderNameOfJsonHistory));
			}
			catch (Exception ex)
			{
				LogHelper.Error(LogSource, ex.Message);
			}
		}

		private static void RemoveSessionHistory()
		{
			try
			{
				FileManager.DefaultManager.RemoveForDirectory(Path.Combine(Global.GetWorkingDirectory(), RuntimeConfig.SessionHistoryFolder));
			}
			catch (Exception ex)
			{
				LogHelper.Error(LogSource, ex.Message);
			}
		}

		private static void LogDeleteFile(FileHelper.DeleteSummary summary)
		{
			try
			{
				if (summary.NumOfFileFound != 0)
				{
					LogHelper.Add(LogSource, "Delete the old file in root directory. NumOfFiles={0}, TotalOfSize={1}", summary.NumOfFileFound, summary.TotalOfSize);
				}
			}
			catch (Exception ex)
			{
				LogHelper.Error(LogSource, ex.Message);
			}
		}

		private void HandleStatisDetailTouchUpInside(object sender, EventArgs e)
		{
			if (this.m_popOver != null)
			{
				this.m_popOver.Dismiss(true);
			}

			var podController = Global.MainStoryboard.InstantiateViewController("PointsOfDay2") as PointsOfDayController2;
			podController.StatisticsUpdated();

			this.m_popOver = new UIPopoverController(podController);
			this.m_popOver.PopoverContentSize = new SizeF(320, 320);
			this.m_popOver.PresentFromRect(this.btnStatisDetail.Frame, this.innerView, UIPopoverArrowDirection.Down, true);
		}

		public override void ViewWillAppear(bool animated)
		{
			base.ViewWillAppear(animated);

			LogHelper.Info(LogSource, this.Title + " view will appear.");
		}

		public override void ViewDidAppear(bool animated)
		{
			base.ViewDidAppear(animated);
			LogHelper.Info(LogSource, this.Title + " view did appear.");

			this.txtFinishOdometer.ResignFirstResponder();
		}

		public override void ViewDidLayoutSubviews()
		{
			base.ViewDidLayoutSubviews();

			// This block runs once per controller instance, on the first layout pass, when frame
			// sizes are known.
			if (this.m_virAlreadyLoaded == false)
			{
				// The progress bar takes its portion width from the loading indicator, which is
				// only sized after layout.
				if (this.m_progressBar.IfUninitiated == true)
				{
					this.m_progressBar.PortionWidth = this.activityLoading.Frame.Width;
				}

				this.activityLoading.Hidden = false;

				this.btnStart.Hidden = true;
				this.btnLogOff.Hidden = true;

				this.Session = Session.LoggedSession;

				this.m_virAlreadyLoaded = true;

				if (Config.Instance.AlertVehicle)
				{
					try
					{
						var imei = Global.CurrentGPRSDevice.Get(GPRSActionType.IMEI);
						var vehicle = BoardEnv.Instance.Driver.Vehicle;
						var expected = vehicle.IMEI;

						// IMEIs are compared without regard to case; choosing the second action
						// presses log off and then logs the driver off.
						if (!string.Equals(imei, expected, StringComparison.InvariantCultureIgnoreCase))
						{
							AlertDialogPresenter.Confirm("Wrong Vehicle", string.Format("You've logged in vehicle {0}, but the connected GPRS device belongs to vehicle {1}. Do you want to continue?", expected, imei), () => { }, () => { this.btnLogOff.SendActionForControlEvents(UIControlEvent.TouchUpInside); Driver.Current.LogOff(Driver.LogOffType.OBO); }, null, null);
						}
					}
					catch (Exception ex)
					{
						var msg = string.Format("Vehicle {0}: {1}", BoardEnv.Instance.Driver.Vehicle.UniqueID, ex.Message);

						LogHelper.Warning(LogSource, msg);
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

				this.SetBtnStartBreakTitle();
				this.btnStart.SetTitle(ActionStartRoute, UIControlState.Normal);

				this.NavigationItem.LeftBarButtonItem = null;
				this.NavigationItem.RightBarButtonItem = null;

				this.NavigationItem.SetHidesBackButton(true, false);
			}
			else
			{
				// Statistics are shown only when the daily record is enabled.
				this.viewStatistics.Hidden = !this.Session.Daily.Enabled;

				this.labShiftNum.Text = this.Session.Daily.Shift;
				this.labDriverName.Text = this.Session.Daily.DriverName;
				this.labRouteNum.Text = string.IsNullOrEmpty(this.Session.Daily.Route) ? "n/a" : this.Session.Daily.Route;
				this.labServerType.Text = string.IsNullOrEmpty(this.Session.Daily.Server.Description) ? this.Session.Daily.Server.Type : this.Session.Daily.Server.Description;

				this.labStartTime.Text = string.Format("{0:HH:mm}", this.Session.Daily.Date);
				this.labRegoNum.Text = this.Session.Daily.RegoNum;
				this.labRunDate.Text = string.Format("{0:dd/MM}", this.Session.Daily.Date);
				this.labAlphaBeta.Text = this.Session.Daily.Depot;

				this.labVehicleDefectsStatus.Text = this.Session.HasCompletedDefects == true ? "No Defects" : "Not Completed";
				this.labVehicleDefectsStatus.TextColor = this.Session.HasCompletedDefects == true ? UIColor.Black : UIColor.Red;
				this.btnVehicleDefectsMore.Hidden = !this.Session.HasCompletedDefects;

				var progress = this.Session.SessionProgress;

				this.labSiteCompleted.Text = progress.Completed.ToString();
				this.labSiteFailed.Text = progress.Failed.ToString();
				this.labSitePending.Text = progress.Skipped.ToString();
				this.labSiteScheduled.Text = progress.ExpectedToCollectTotally.ToString();
				this.labTotalTipVisits.Text = progress.TotalTipVisit.ToString();
				this.labTotalWeightTipped.Text = progress.TotalWeightTipped.ToEditString();
				this.labTotalFuelStops.Text = progress.TotalFuelStop.ToString();

				// This overwrites the depot value set a few lines above whenever ShowBoardID is
				// on.
				this.labAlphaBeta.Text = Config.Instance.ShowBoardID ? Config.Instance.BoardID : this.Session.Daily.Depot;

				if (string.IsNullOrEmpty(this.Session.Daily.Offset))
				{
					this.viewVehicleDefects.Hidden = true;
				}
				else
				{
					this.viewVehicleDefects.Hidden = false;

					// Offset is parsed as a date; the defects panel stays hidden until that day,
					// and a string that cannot be parsed throws here.
					if (DateTime.Now.Date < DateTime.Parse(this.Session.Daily.Offset).Date)
					{
						this.viewVehicleDefects.Hidden = true;
					}
				}

				// The summary and statistics panels move down together: 190 points when the board
				// ID or defects panel is showing, 152 otherwise.
				if (Config.Instance.ShowBoardID == true || this.viewVehicleDefects.Hidden == false)
				{
					var viewSummaryF = viewSummary.Frame;
					viewSummaryF.Height = 190;
					viewSummary.Frame = viewSummaryF;

					var viewStatisF = viewStatistics.Frame;
					viewStatisF.Y = 190;
					viewStatistics.Frame = viewStatisF;

					this.viewOperations.Center = new PointF(this.viewOperations.Center.X, 374.5f);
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

				if (this.ShowAdvancedVir)
				{
					this.viewLogOff.Hidden = false;
				}
				else
				{
					this.viewLogOff.Hidden = true;
				}

				this.SetBtnStartBreakTitle();
				this.btnLogOff.SetTitle(string.Format("Log off {0}", this.Session.Daily.DriverName), UIControlState.Normal);

				this.NavigationItem.SetHidesBackButton(false, false);

				var saveAsToolBarButton = new UIBarButtonItem("Save Route", UIBarButtonItemStyle.Plain, ProcessSaveAs);
				var imageView = new UIImageView(new RectangleF(0, 0, 35, 35));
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

				// The Save Route button is never put in the array, so when both apply only the
				// inspection button shows.
				if (showVir && showSaveAs)
				{
					this.NavigationItem.SetRightBarButtonItems(buttons.ToArray(), animated: true);
				}
				else
				{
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
			// The handler is detached and reattached on the next main-loop turn, so a double tap
			// cannot start two route flows.
			this.btnStart.TouchUpInside -= this.HandleBtnStartTouchUpInside;
			this.BeginInvokeOnMainThread(() => this.btnStart.TouchUpInside += this.HandleBtnStartTouchUpInside);

			if (this.Session == null)
			{
				// Holiday lookup runs first; a holiday shows its end date and message and stops
				// the route flow.
				GeneralUtility.DispatchTaskToCurrentThreadSafely(
					() => BoardEnv.Instance.GetHolidayInfo(ref this.m_virAlreadyLoaded),
					true)
					.ContinueWith((t) =>
						{
							if (t.IsFaulted == false)
							{

								if (t.Result != null)
								{
									AlertDialogPresenter.ShowMessage(string.Format("Holiday Until {0}", t.Result.To.ToString("dd/MM/yyyy")), t.Result.Msg);
									return;
								}

								LogHelper.Info(LogSource, "Go to route selection view");

								var checklist = Global.MainStoryboard.InstantiateViewController("LoginChecklist") as LoginChecklistController;
								checklist.NextStep = () =>
							{
								var routeView = Global.MainStoryboard.InstantiateViewController("RouteView") as RouteViewController;

								routeView.OnSelected = (r) =>
								{
									if (r == null)
									{
										LogHelper.Warning(LogSource, "No route given!");
									}
									else
									{
										LogHelper.Info(LogSource, "Route {0} with {1} points was selected.", r.RouteNum, r.Points.Count);

										routeView.CurrentRoute = r;

										// The checklist odometer is used only when start
										// kilometres are enabled; otherwise 0 is passed.
										this.ConfirmAndStartRun(checklist.StartKmsEnabled == true ? checklist.VehicleOdometer : 0);
									}

								};


								this.NavigationController.PushViewController(routeView, true);
							
						};

							this.NavigationController.PushViewController(checklist, true);

							// The vehicle is refreshed in the background while the checklist is on
							// screen.
							GeneralUtility.DispatchTaskToCurrentThreadSafely(() =>
							{
								BoardEnv.Instance.Driver.Vehicle.Refresh();
								BoardEnv.Instance.Driver.Vehicle.Fill();
							});

								
							}
							else
							{
								this.activityLoading.StopAnimating();
						}
					});
			}
			else
			{
				// Unsaved collection updates need confirmation before the route is finished;
				// otherwise the run starts with odometer 0.
				if (this.Session.CollectionUpdated == true)
				{
					AlertDialogPresenter.Confirm(
						"Unfinished job",
						"There are still jobs left unfinished. Are you sure you want to end these jobs and end route?",
						() =>
						{
							Session.Finish(null);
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
		/// The advanced inspection view counts as enabled whenever the version label is visible.
		/// </summary>
		public bool ShowAdvancedVir
		{
			get 
			{
				return this.labVersion.Hidden == false;
			}
		}

		private void ConfirmAndStartRun(int odometer)
		{
			var saveRouteEnabled = Session != null && Session.AllowSaveRouteData;
			var saveRoute = Config.Instance.SaveRoute;

			// With defect collection on, the run is ended and the screen stays here so defects can
			// be completed, whatever the odometer.
			if (Config.Instance.CollectVehicleDefect == true)
			{
				LogHelper.Info(LogSource, "Stay for vehicle defect completion");
				Session.EndRun();
				this.Session = Session.LoggedSession;
				UpdateView();
			}
			else if (Config.Instance.CollectRunStartODO == true && this.ConfirmInputViewController.IsOdoInValid(odometer))
			{
				new UIAlertView(
					null,
					string.Format("Odo reading should be from {0} to {1}.", ConfirmInputViewController.OdometerMIN, this.ConfirmInputViewController.OdometerMAX),
					null,
					"Confirm",
					null)
					.Show();

				this.btnStart.Hidden = false;
				this.NavigationController.PopViewControllerAnimated(true);
			}
			else if (saveRouteEnabled && !saveRoute.HasValue)
			{
				new UIAlertView(
					"Save Route",
					"Do you wish to save the instructions produced during the shift?", 
					new UIAlertViewDelegate(
						() =>
						{
							SaveRouteData(odometer);
						}, 
						() =>
						{
							this.btnStart.Hidden = false;
						}),
					"Cancel",
					"Save",
					"Save Always")
					.Show();
			}
			else
			{
				if (Config.Instance.CollectRunStartODO == true)
				{
					Session.StartRun(Convert.ToInt32(odometer), startTime: DateTime.Now);
				}
				else
				{
					Session.StartRun(null, startTime: DateTime.Now);
				}

				this.Session = Session.LoggedSession;

				this.btnLogOff.Hidden = false;
				this.btnStart.Hidden = false;

				this.txtFinishOdometer.Text = null;

				this.NavigationController.PopViewControllerAnimated(true);

				// The call is made only so the instructions are written to the driver folder; its
				// result is not needed.
				if (saveRoute == true)
				{
					// we don't need a return value here, we just want the side-effect of putting the instructions in the
					// driver folder
					SessionAccess.GetCollectionUpdatesSinceFolder(Global.CurrentDatabase.Driver.FolderPath);
				}
			}
		}

		/// <summary>
		/// The same title goes on every control state, so the button never shows a stale break
		/// label.
		/// </summary>
		private void SetBtnStartBreakTitle()
		{
			this.btnStart.SetTitle(this.Session != null && this.Session.DriversTeam.IsDriverOnBreak ? ActionEndBreak : ActionStartBreak, UIControlState.Disabled);
			this.btnStart.SetTitle(this.Session != null && this.Session.DriversTeam.IsDriverOnBreak ? ActionEndBreak : ActionStartBreak, UIControlState.Normal);
			this.btnStart.SetTitle(this.Session != null && this.Session.DriversTeam.IsDriverOnBreak ? ActionEndBreak : ActionStartBreak, UIControlState.Selected);
			this.btnStart.SetTitle(this.Session != null && this.Session.DriversTeam.IsDriverOnBreak ? ActionEndBreak : ActionStartBreak, UIControlState.Application);
			this.btnStart.SetTitle(this.Session != null && this.Session.DriversTeam.IsDriverOnBreak ? ActionEndBreak : ActionStartBreak, UIControlState.Highlighted);
			this.btnStart.SetTitle(this.Session != null && this.Session.DriversTeam.IsDriverOnBreak ? ActionEndBreak : ActionStartBreak, UIControlState.Reserved);
		}

		private void StartBreak()
		{
			// A team break takes priority; the individual driver break message is sent only when
			// no shift break has started.
			if (Session.LoggedSession.DriversTeam.ReadShiftBreakState() == ShiftBreakState.Started)
			{
				//Send a JSON message to Central
				var jsonManager = new JSONManager();
				var connectToServer = jsonManager.Send(JSONManager.MessageType.TeamBreakStart, JSONManager.MessagePriority.Urgent);
				LogHelper.Info(LogSource, "JSONManager connectToServer function returned {0}", connectToServer);
			}
			else
			{
				if (Session.LoggedSession.DriversTeam.ReadDriverIndividualBreakState() == ShiftBreakState.Started)
				{
					//Send a JSON message to Central
					var jsonManager = new JSONManager();
					var connectToServer = jsonManager.Send(JSONManager.MessageType.DriverBreakStart, JSONManager.MessagePriority.Urgent);
					LogHelper.Info(LogSource, "JSONManager connectToServer function returned {0}", connectToServer);
				}
			}

			LogHelper.Info(LogSource, "StartBreak ended");

			this.SetBtnStartBreakTitle();
		}

		private void EndBreak(bool showConfirmation, string driverNamesHavingABreak)
		{
			Action endBreakAction = () =>
				{
					// Ending a team break with more than one active driver asks first, because it
					// ends the break for everyone.
					if (Session.LoggedSession.DriversTeam.ReadShiftBreakState() == ShiftBreakState.Finished)
					{
						if (showConfirmation && Session.LoggedSession.DriversTeam.ActiveDriverCount > 1)
						{
							AlertDialogPresenter.Confirm(
								"Ending Team Break",
								"Are you sure that you would like to end the Team Break? This will end the break for all team members.",
								() =>
								{
									//Send a JSON message to Central
									var jsonManager = new JSONManager();
									var connectToServer = jsonManager.Send(JSONManager.MessageType.TeamBreakEnd, JSONManager.MessagePriority.Urgent);
									LogHelper.Info(LogSource, "JSONManager connectToServer function returned {0}", connectToServer);
								});
						}
						else
						{
							//Send a JSON message to Central
							var jsonManager = new JSONManager();
							var connectToServer = jsonManager.Send(JSONManager.MessageType.TeamBreakEnd, JSONManager.MessagePriority.Urgent);
							LogHelper.Info(LogSource, "JSONManager connectToServer function returned {0}", connectToServer);
						}
					}
					else
					{
						if (Session.LoggedSession.DriversTeam.ReadDriverIndividualBreakState() == ShiftBreakState.Finished)
						{
							//Send a JSON message to Central
							var jsonManager = new JSONManager();
							var connectToServer = jsonManager.Send(JSONManager.MessageType.DriverBreakEnd, JSONManager.MessagePriority.Urgent);
							LogHelper.Info(LogSource, "JSONManager connectToServer function returned {0}", connectToServer);
						}
					}
				};

			// With no list of drivers on break, the break ends at once; otherwise the supervisor
			// confirms the list first.
			if (driverNamesHavingABreak == null)
			{
				this._endBreakErrorMessageShown = true;
				endBreakAction();
			}
			else
			{
				AlertDialogPresenter.Confirm("Breaking Supervisor", driverNamesHavingABreak, endBreakAction, () => this._endBreakErrorMessageShown = true);
			}

			LogHelper.Info(LogSource, "EndTeamBreak ended");

			this.SetBtnStartBreakTitle();
		}

		void DriversTeam_TeamBreakEnded(object sender, Dalvaria.WasteOnBoard.Model.DriversTeam.TeamBreakResultEventArgs e)
		{
			LogHelper.Info(LogSource, "DriversTeam_TeamBreakEnded - {0}, {1}", e.Success, e.Message);

			// Each handler detaches itself, so it fires only once per subscription.
			Session.LoggedSession.DriversTeam.TeamBreakEnded -= this.DriversTeam_TeamBreakEnded;

			// Event results can arrive off the main thread, so alerts are shown through the main
			// loop.
			BeginInvokeOnMainThread(() =>
			{
				if (e.Success == false)
				{
					AlertDialogPresenter.ShowMessage("Team Break End failed", e.Message);
				}
			});
		}

		void DriversTeam_DriverBreakEnded(object sender, Dalvaria.WasteOnBoard.Model.DriversTeam.DriverBreakResultEventArgs e)
		{
			LogHelper.Info(LogSource, "DriversTeam_DriverBreakEnded - {0}, {1}", e.Success, e.Message);

			Session.LoggedSession.DriversTeam.DriverBreakEnded -= this.DriversTeam_DriverBreakEnded;

			BeginInvokeOnMainThread(() =>
			{
                if (e.Success == false)
				{
					AlertDialogPresenter.ShowMessage("Driver Break End failed", e.Message);
				}
			});
		}

		private void HandleBtnLogoffClicked(object sender, EventArgs e)
		{
			// When kilometre confirmation is on, the driver confirms the reading on a separate
			// screen before the final Yes/No.
			if (this.ConfirmInputViewController.ConfirmInputViewController_KM == true)
			{
				var continueLogoff = new Action(() =>
					{
						var alertController2 = UIAlertController.Create("Confirmation", "Do you want to continue with log off?", UIAlertControllerStyle.Alert);
						alertController2.AddAction(UIAlertAction.Create("Yes", UIAlertActionStyle.Default, action => this.PerformLogoff()));
						alertController2.AddAction(UIAlertAction.Create("No", UIAlertActionStyle.Cancel, action => { }));

						this.PresentViewController(alertController2, animated: true, completionHandler: null);
				});

				var confirmInputViewController = Global.MainStoryboard.InstantiateViewController("ConfirmInput") as ConfirmInputViewController;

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
		/// The log-off view's touch handling is turned back on after each attempt.
		/// </summary>
		private void PerformLogoff()
		{
			this.ConfirmAndLogOff(this.ConfirmInputViewController.ConfirmedKM);
			this.BeginInvokeOnMainThread(() => this.viewLogOff.UserInteractionEnabled = true);		
		}
	
		private void ConfirmAndLogOff(int odometer)
		{
			UIActionSheetDelegate onActionAction = new UIActionSheetDelegate(
				null,
				confirmOption => this.viewLogOff.UserInteractionEnabled = true,
				() =>
				{
					if (Config.Instance.CollectRunEndODO == true)
					{
						Session.FinishRun(odometer);
					}
					else
					{
						Session.FinishRun(null);
					}

					Driver.Current.LogOff(Driver.LogOffType.OBO);

					this.activityLoading.StopAnimating();

					this.btnStart.Hidden = false;
					this.btnLogOff.Hidden = false;

					UpdateView();

					// Error logs are offered after log-off using the configured day window; that
					// value must be set or this throws.
					ReportErrorAndlogs(Config.Instance.AutoSendErrorLogDays.Value);

                    UpdateFilesOfMobile();

					var driverLoginController = Global.MainStoryboard.InstantiateViewController("DriverLogin") as DriverLoginController;
					NavigationController.SetViewControllers(new UIViewController[] { driverLoginController }, true);
				});

			UIActionSheetDelegate onCancelAction = new UIActionSheetDelegate(
				null,
				null,
				() => LogOffAndOnAction(odometer, onActionAction),
				() =>
				{
					this.viewLogOff.UserInteractionEnabled = true;
					this.activityLoading.StopAnimating();
					this.btnStart.Hidden = false;

					LogHelper.Info(LogSource, "<Loggoff Cancel Button> has been pressed!!");
				});

			// With no session, a chat-only board that is disabled, or no exit confirmation, the
			// app goes straight to driver login.
			if (Session == null)
			{
				var driverLoginController = Global.MainStoryboard.InstantiateViewController("DriverLogin") as DriverLoginController;
				NavigationController.SetViewControllers(new UIViewController[] { driverLoginController }, true);
			}
			else if (Config.Instance.RoutePointBoardAccess.Value == RoutePointBoardAccess.ChatOnly && Session.Daily.Enabled == false)
			{
				var driverLoginController = Global.MainStoryboard.InstantiateViewController("DriverLogin") as DriverLoginController;
				NavigationController.SetViewControllers(new UIViewController[] { driverLoginController }, true);
			}
			else if (Config.Instance.AskBeforeExit == false)
			{
				// The end odometer is recorded only when end-of-run odometer collection is on.
				Session.FinishRun(Config.Instance.CollectRunEndODO == true ? (int?)odometer : null);

				Driver.Current.LogOff(Driver.LogOffType.OBO);

				var driverLoginController = Global.MainStoryboard.InstantiateViewController("DriverLogin") as DriverLoginController;
				NavigationController.SetViewControllers(new UIViewController[] { driverLoginController }, true);
			}
			else
			{
				AlertDialogPresenter.ChooseSingle("Log off", "Would you really like to logout?", new[] { "Yes", "No" },
					b =>
					{
						if (b == "Yes")
						{
							LogOffAndOnAction(odometer, onActionAction);
						}
						else
						{
							LogHelper.Info(LogSource, "<Loggoff Cancel Button - No?> has been pressed!!");
							// Answering No shows a further sheet, and its action still logs off.
							onCancelAction.ShowItInCurrentView(this.viewLogOff);
						}
					},
					developer: LogHelper.Developer.Unlabeled);
			}
		}


	}
	
}
