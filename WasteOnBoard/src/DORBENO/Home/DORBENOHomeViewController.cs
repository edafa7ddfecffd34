/*
 * Builds the home screen as a stack of cards through UICardsViewController.AddCard and keeps them
 * in step with the current Session. The Session setter moves the LoginProcess subscription from
 * the old session to the new one and, once the cards exist, passes the new session to each of
 * them; LoginProcess then enables the Start card. The Start card first runs the vehicle inspection
 * flow in ShowVir and, after the session reports VirCompleted, starts a break. The other cards
 * open a team popover, the disposition screen, the chat or a log report, and detail screens leave
 * through ChangeDetail. ViewDidAppear and ViewDidDisappear pair the connection-status
 * subscription.
 */
using System;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.UIViewControllers;
using CoreGraphics;
using System.Threading;
using System.Threading.Tasks;
using Async = System.Threading.Tasks;
using Dalvaria.WasteOnBoard.Util;
using DORBENOCards = WasteOnBoard.DORBENO.Home.Cards;
using WasteOnBoard.DORBENO.Team;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using BigTed;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using System.IO;
using WasteOnBoard.DORBENO.Break;
using Foundation;

namespace WasteOnBoard.DORBENO.Home
{
	[Register("DORBENOHomeViewController")]
    public class DORBENOHomeViewController : UICardsViewController
    {
        /// <summary>
        /// Serves as both the Start card's title and the screen name passed to TrackScreen.
        /// </summary>
        const string ViewName = "Start";
        const string ActionStartBreak = "Start Break";
        const string ActionEndBreak = "End Break";
        internal const string LogSource = "DORBENOHomeViewController";

        DORBENOCards.ShiftInformationCell      _shiftInfoCell;
        DORBENOCards.CurrentRouteCell          _currentRouteInfo;

        DORBENO.Cards.SimpleButtonCell         _startbuttonCell;
        DORBENO.Cards.SimpleButtonCell         _virButtonCell;
        DORBENO.Cards.SimpleButtonCell         _teamCell;
        DORBENO.Cards.SimpleButtonCell         _dispositCell;
        DORBENO.Cards.SimpleButtonCell         _feedbackCell;
        DORBENO.Cards.SimpleButtonCell         _releaseNotes;
        DORBENOCards.LogOffCell                _logoffcell;
        DORBENOCards.ChatMessageCell           _chatcell;
        Cards.Stats.SingleStatsCell        _statsCell;

       	TeamController			    	_teamController;
        WasteDisposalInformation            _wasteInfo;
        BreakViewController                 _breakController;

        /// <summary>
        /// Kept in a field so the popover stays referenced while it is on screen.
        /// </summary>
        UIPopoverController _popOver;

        public DORBENOHomeViewController(Session session)
        {
            // Assigned through the property so LoginProcess is subscribed; the cards do not exist
            // yet, so no card receives the session at this point.
            Session = session;
        }

        /// <summary>
        /// The host screen sets this to show a detail controller; ChangeDetails does nothing while
        /// it is null.
        /// </summary>
        public Action<UIViewController> ChangeDetail;
        /// <summary>
        /// Each detail handler stores itself here so the host can run the same handler again to
        /// reopen that screen.
        /// </summary>
        public Action BackPress;

        Session _session;

        /// <summary>
        /// The session the cards show (a later log-on's too); the end of its log-on process enables the Start card.
        /// </summary>
        public Session Session
        {
            get { return _session; }
            set
            {
                // Unsubscribing first stops an earlier session from enabling the Start card.
                // Assigning the same session twice still leaves a single subscription, because -=
                // runs before +=.
                if (_session != null)
                    _session.LoginProcess -= StartButtonEnableHandler;
                _session = value;
                if (_session != null)
                    _session.LoginProcess += StartButtonEnableHandler;
                // _shiftInfoCell is non-null only after CreateViews has run, so it marks whether
                // the cards exist.
                if (_shiftInfoCell != null)
                    HandCardsSession();
            }
        }

        /// <summary>
        /// The cards show the session as it is now.
        /// </summary>
        public void UpdateView()
        {
            // Before ViewDidLoad the card fields are still null.
            if (!IsViewLoaded || _shiftInfoCell == null)
                return;
            _shiftInfoCell.UpdateView();
            _currentRouteInfo.UpdateView();
            _chatcell.UpdateView();
            _statsCell.UpdateView();
            // Once the inspection is complete, the Start card reads "Start Break"; until then it
            // reads "Start".
            _startbuttonCell.ButtonTitle = Session.VirCompleted ? ActionStartBreak : ViewName;
        }

        /// <summary>
        /// The cards top to bottom: the shift, the current route (a tap opens the route detail), the
        /// start (the vehicle inspection, then breaks), the inspection, the team, the disposition, the
        /// chat, the day's figures, the report of the logs and the log-off.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The cards must exist before their handlers are wired below.
            CreateViews();
            _currentRouteInfo.ChangeScreen = ChangeDetails;
            _logoffcell.ShowLogOff = ChangeDetails;
            _chatcell.AddGestureRecognizer(new UITapGestureRecognizer(tap => OnChatCellClick()));
            AddButtonCard(_startbuttonCell, ViewName, StartCellHandler);
            AddButtonCard(_virButtonCell, "VIR", VirHandler);
            AddButtonCard(_teamCell, "Team", TeamHandler);
            AddButtonCard(_dispositCell, "Disposition", DispositHandler);
            AddButtonCard(_feedbackCell, "Report", () => ReportErrorAndlogs(1));
            // The order of this array is the order of the cards on screen.
            foreach (var card in new UIView[] { _shiftInfoCell, _currentRouteInfo, _startbuttonCell, _virButtonCell, _teamCell, _dispositCell, _chatcell, _statsCell, _feedbackCell, _logoffcell })
                AddCard(card);
            UpdateView();
        }

        static void AddButtonCard(DORBENO.Cards.SimpleButtonCell card, string title, Action handler)
        {
            card.ButtonTitle = title;
            card.UpdateButtonHandler(handler);
        }

        /// <summary>
        /// Cards are built once and each receives the Session (again when another one is assigned);
        /// assign Session before calling this.
        /// </summary>
        void CreateViews()
        {
            // Each Instantiate(null, null)[0] takes the first top-level object in the nib and
            // casts it to the card type.
            _shiftInfoCell          = (DORBENOCards.ShiftInformationCell)DORBENOCards.ShiftInformationCell.Nib.Instantiate(null, null)[0];
            _currentRouteInfo       = (DORBENOCards.CurrentRouteCell)DORBENOCards.CurrentRouteCell.Nib.Instantiate(null, null)[0];
            // The route card is given a fixed height of 150.
            _currentRouteInfo.Height = new System.nfloat(150);
            _startbuttonCell        = (DORBENO.Cards.SimpleButtonCell)DORBENO.Cards.SimpleButtonCell.Nib.Instantiate(null, null)[0];
            _virButtonCell          = (DORBENO.Cards.SimpleButtonCell)DORBENO.Cards.SimpleButtonCell.Nib.Instantiate(null, null)[0];
            _teamCell               = (DORBENO.Cards.SimpleButtonCell)DORBENO.Cards.SimpleButtonCell.Nib.Instantiate(null, null)[0];
            _dispositCell           = (DORBENO.Cards.SimpleButtonCell)DORBENO.Cards.SimpleButtonCell.Nib.Instantiate(null, null)[0];
            _feedbackCell           = (DORBENO.Cards.SimpleButtonCell)DORBENO.Cards.SimpleButtonCell.Nib.Instantiate(null, null)[0];
            _releaseNotes           = (DORBENO.Cards.SimpleButtonCell)DORBENO.Cards.SimpleButtonCell.Nib.Instantiate(null, null)[0];
            _statsCell              = (Cards.Stats.SingleStatsCell)Cards.Stats.SingleStatsCell.Nib.Instantiate(null, null)[0];
            _logoffcell             = (DORBENOCards.LogOffCell)DORBENOCards.LogOffCell.Nib.Instantiate(null, null)[0];
            _chatcell               = (DORBENOCards.ChatMessageCell)DORBENOCards.ChatMessageCell.Nib.Instantiate(null, null)[0];

            // Every card receives the session before the first UpdateView reads it.
            HandCardsSession();

            // The Start card stays disabled until the session raises LoginProcess.
            _startbuttonCell.EnableCell(false); // start button should be disabled at first
        }

        void HandCardsSession()
        {
            _chatcell.Session       = Session;
            _shiftInfoCell.Session  = Session;
            _currentRouteInfo.Session = Session;
            _startbuttonCell.Session = Session;
            _virButtonCell.Session = Session;
            _logoffcell.Session     = Session;
            _teamCell.Session       = Session;
            _dispositCell.Session   = Session;
            _feedbackCell.Session   = Session;
            _releaseNotes.Session   = Session;
            _statsCell.Session      = Session;    
        }

        void DispositHandler()
        {
            // Keeps the screen awake both here and on the selected controller, if there is one.
            EnableAutoLock(false);
            if (ControllerExtensions.SelectedController != null) 
                ControllerExtensions.SelectedController.EnableAutoLock(false);
            this.ChangeDetails(new DispositionController(_currentRouteInfo.Route));
            BackPress = this.DispositHandler;
        }

        void TeamHandler()
        {
            TeamInfoPopUp popup = new TeamInfoPopUp();
            popup.Session = this.Session;
            popup.Controller = this;

            _popOver = new UIPopoverController(popup);
            _popOver.PopoverContentSize = new CGSize(320, 320);
            var teamrect = _teamCell.ButtonFrame;
            // The rectangle has the button's size but is moved down by its height so the
            // up-pointing arrow sits at the button's bottom edge. For example, a button at (10,
            // 40) sized 100×30 gives (10, 70, 100, 30).
            var rc = new CGRect(teamrect.Left, teamrect.Bottom, teamrect.Width, teamrect.Height);
            _popOver.PresentFromRect(rc, View, UIPopoverArrowDirection.Up, true);
            BackPress = this.TeamHandler;
        }

        void VirHandler()
        {
            // After the inspection flow reports an odometer, the inspection screen is shown
            // modally. Finishing it or pressing Back dismisses it and lets the screen auto-lock
            // again.
            this.ShowVir(odo =>
            {
                var inspectionController = new VisibleInspectionController(Session, odo);
                inspectionController.Finished =() => 
                { 
                    DismissModalViewController(true);
                    EnableAutoLock(true);
                };

                inspectionController.BackButtonPressed =() =>
                {
                    DismissModalViewController(true);
                    EnableAutoLock(true);
                };
                PresentModalViewController(new UINavigationController(inspectionController), true);
            });
        }

        public override void ViewDidDisappear(bool animated)
        {
            base.ViewDidDisappear(animated);
            // ViewDidAppear subscribes each time; gone from its navigation the bar it colours is gone too
            ApplicationContext.Current.ConnectionStatusChanged -= this.ConnectionStatusChanged;
        }

        // 0001963: Online driver name has too many characters for the side menu's list
        static void UpdateSession(Session s)
        {
            // Keeps only the text before the first space, so "First Second" becomes "First"; a
            // name without a space is left unchanged.
            string road = s.LoginInfo.DriverName;
            var spaceIndex = road.IndexOf(" ");
            if (spaceIndex >= 0)
                s.LoginInfo.DriverName = road.Remove(spaceIndex);
        }

        void UpdateNavBarWithConnectionState(UIColor color)
        {
            // Colours the navigation bar of the enclosing NavigationController, which must exist.
            UIView topViev = this.NavigationController.NavigationBar;
            topViev.BackgroundColor = color;
        }

        void ConnectionStatusChanged(object sender, EventArgs e)
        {
            InvokeOnMainThread(() =>
            {
                // Online and Offline both paint the bar light gray; any other mode leaves its
                // colour unchanged.
                switch (ApplicationContext.Current.ConnectionStatus)
                {
                    case OperatingMode.Online: UpdateNavBarWithConnectionState(UIColor.LightGray); break;

                    case OperatingMode.Offline:UpdateNavBarWithConnectionState(UIColor.LightGray); break;
                }
            });
        }

        public static void StartDownloadingDocuments()
        {
            // Runs only when automatic document download is enabled. A failure shows the generic
            // error and logs the stack trace.
            if (ApplicationContext.Current.Settings.DocumentsAutoDownload)
            {
                try
                {
                    FileDownloader.DownloadDocuments(ApplicationContext.Current, DateTime.Now);
                }
                catch (Exception ex)
                {
                    InstructionActions.ShowGenericExceptionError();
                    Logger.Error("Downloading document on Home screen", ex.StackTrace);
                }
            }
        }
        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);

            // Added on each appearance and removed in ViewDidDisappear, so one subscription is
            // active while the screen is visible.
            ApplicationContext.Current.ConnectionStatusChanged += this.ConnectionStatusChanged; 

            ApplicationContext.Current.TrackScreen(ViewName); // for google analytics

            UpdateView();
            
            // A pending message box opens the chat instead, and in that case documents are not
            // downloaded and auto-lock is not turned off here.
            if (ApplicationContext.Current.Session.DisplayMsgBox)
                this.OnChatCellClick();
            else
            {
                StartDownloadingDocuments();

                this.EnableAutoLock(false); // 0001631
            }
            
        }

        void EnableAutoLock(bool autoLock)
        {
            InvokeOnMainThread(() =>
            {
                // The value is inverted, so EnableAutoLock(false) sets IdleTimerDisabled to true
                // and keeps the screen awake.
                UIApplication.SharedApplication.IdleTimerDisabled = !autoLock;
            });
        }

        void UpdateStartOdoMeter(int odoMeter)
        {
            Session.UpdateStartOdometerOnZeroStops(odoMeter);
        }

        void ShowVir(Action<int> onCompleted)
        {
            // A vehicle with a start or end odometer goes through VirOdometerController, and a
            // start odometer adds VirStartOdometerController after it; a vehicle with neither goes
            // straight to the report. On each path the report's callback calls
            // CompleteVehicleInspection before onCompleted.
            if (Session.VehicleHasStartOdoMeter() || Session.VehicleHasEndOdoMeter())
            {
                // Both the constructor callback and OnCompleted_NavigateToNextPage record the
                // entered reading as the start odometer.
                new VirOdometerController(odo => this.UpdateStartOdoMeter(odo))
                {
                    OnCompleted_NavigateToNextPage = odo => 
                    {
                        this.UpdateStartOdoMeter(odo);

                        if (Session.VehicleHasStartOdoMeter())
                        {
                            new VirStartOdometerController(x => DismissViewController(true, null), odo)
                            { 
                                OnCompleted_NavigateToNextPage = x => 
                                {
                                    this.UpdateStartOdoMeter(x);

                                    var reportController = new ReportController("VIR/TPR", this.Session, y => 
                                    {
                                        this.Session.CompleteVehicleInspection(y);
                                        onCompleted(y);
                                    });

                                    // Passing in onCompeleted to make sure the whole call hirarachy has completed.
                                    new VIRController(_currentRouteInfo.Route, onCompleted).ShowReportController(this, reportController);
                                }
                            }.ShowOnController(this);
                        }
                        else
                        {
                            var reportController = new ReportController("VIR/TPR", this.Session, y => 
                            {
                                this.Session.CompleteVehicleInspection(y);
                                onCompleted(y);
                            });
                            
                            // On this path, VIRController's completion presents the report
                            // controller itself.
                            new VIRController(_currentRouteInfo.Route, odo2 => {  PresentViewController(reportController,false,null); } )
                                .ShowReportController(this, reportController
                            );
                        }
                    }
                }.ShowOnController(this);
            }
            else
            {
                new VIRController(_currentRouteInfo.Route, odo => 
                {
                    this.Session.CompleteVehicleInspection(odo);
                    onCompleted(odo);
                }).ShowReportController(this);
            }
        }
        void StartCellHandler()
        {
            EnableAutoLock(false);
            ControllerExtensions.SelectedController.EnableAutoLock(false);
            // The choice is made from ApplicationContext.Current.Session, not from this
            // controller's Session.
            if (!ApplicationContext.Current.Session.VirCompleted)
                VirHandler();
            else
                StartBreak();
        }

        void OnChatCellClick()
        {
            ApplicationContext.Current.Logger.WriteVerbose("Clicked on the MSG CELL", LogSource);

            var chatVC = new Chat.ChatViewController { Session = this.Session };
            this.ChangeDetails(chatVC);
            BackPress = this.OnChatCellClick;
        }

        void StartBreak()
        {
            _breakController = new BreakViewController();
            _breakController.TryStartBreak();
        }

        void ShowEndBreakAlert()
        {
            _breakController = new BreakViewController();
            // driverNumbers is a single string; a comma in it selects the plural "have" in the
            // title.
            var driverNumbers = _breakController.GetDriverNumbersHavingABreak();

            var showEndBreakAlert = ApplicationContext.Current.Settings.PromptForEndBreak;
            if (!showEndBreakAlert)
                EndBreak(false, driverNumbers);
            else
            {
                var alertTitle = driverNumbers.Contains(",") ? string.Format("{0} have a break", driverNumbers) : string.Format("{0} has a break", driverNumbers); 
                var alertView = new UIAlertView(alertTitle, "End break?", null, "No", "Yes");
                alertView.Clicked += (object sender, UIButtonEventArgs e) =>
                {
                    // "No" is the cancel button at index 0, so "Yes" has index 1.
                    bool yesClicked = (1 == e.ButtonIndex);
                    if (yesClicked)
                        EndBreak(false, driverNumbers);
                };
                alertView.Show();
            }

        }

		void EndBreak()
		{
			_breakController = new BreakViewController();
			_breakController.EndBreak();
		}

        void ReportErrorAndlogs(int days)
        {
            var fh = FileHelper.CreateLog(DORBENOMachine.PrepareLogsPath());
            // If no log files are found, the user sees an alert and nothing is zipped.
            if (fh.Files.Count <= 0)
            {
                InvokeOnMainThread(() =>
                    new UIAlertView("", "No Logs found", null, "OK").Show());
                return;
            }

            if (BTProgressHUD.IsVisible)
                BTProgressHUD.Dismiss();

            BTProgressHUD.Show("Preparing Logs files...");

            // Zipping runs as a long-running task on DORBENOMachine's scheduler, and its result is
            // an Exception that is null on success. The continuation runs only if the task ran to
            // completion.
            Async.Task.Factory.StartNew(() => DORBENOMachine.ZipLogsFile(0, fh.Name),  CancellationToken.None, TaskCreationOptions.LongRunning, DORBENOMachine.GetScheduler())
            .ContinueWith(obj =>
            {
                var error = (Exception)obj.Result;
                InvokeOnMainThread(() =>
                {

                    var errormesage = error == null ? "Your sellaLin logs are ready to be sent" : error.Message + "";
                    //if no error, attach logs automatically
                    if (error == null)
                    {
                        var appContext = ApplicationContext.Current;
                        // The number of days is stored, and attaching is switched on for any value
                        // other than 0; the Report card passes 1.
                        appContext.Settings.LogFilesToBeAttachedDays = days;
                        appContext.Settings.LogFilesToBeAttached = days != 0;
                        appContext.SaveSettings();
                    }

                    BTProgressHUD.Dismiss();

                    //attach mail even w/o AttachLogFileDays
                    if (error != null && DORBENOMachine.SendEmailZipHasError(fh.FullName))
                    {
                        return;
                    }

                    var alertCancelTitle = InstructionActions.UIStringExtractor(new UICancelStruct("System", "Ok"));
                    var alertCancelOperation = new AlertCancelOperations("Logs Ready", errormesage, "Send");
                    var okClickDelegate = new AlertActionDelegate();
                    alertCancelOperation.ShowMessageWithCancel(alertCancelTitle,
                       t => InvokeOnMainThread(() =>
                       {
                           if (alertCancelOperation.AlertCancelDisplayDelegateType.ConfirmationSettingHandler(t, okClickDelegate))
                           {
                               // -69 is the marker button index that alert_Clicked accepts; any
                               // other index is ignored there.
                               alert_Clicked(null, new UIButtonEventArgs(-69), fh);
                           }
                       }
                            )
                    
                    );
                });

            }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, DORBENOMachine.GetScheduler());
        }

       void EndBreak(bool showConfirmation, string driverNamesHavingABreak)
       {
           if (BTProgressHUD.IsVisible)
               BTProgressHUD.Dismiss();

           BTProgressHUD.Show("Ending break, please wait...");

           _breakController = new BreakViewController();
           // A failed end shows an alert worded for one break or several. A successful end shows a
           // confirmation only when showConfirmation is true; on error the HUD is just dismissed.
           _breakController.TryEndBreak().HandleAnyError(success =>
           {
               BTProgressHUD.Dismiss();
               if (!success)
               {
                   string title = driverNamesHavingABreak.Contains(",") ? "Breaks did not end properly, but they are not marked as a break." : "A break did not end properly, but it is not marked as a break.";
                   var alert = new UIAlertView("Stop Ended", title, null, "OK");
                   alert.Show();
                   return;
               }
                   
               if (showConfirmation)
               {
                   var alert = new UIAlertView("Break ended", driverNamesHavingABreak + " ended their break", null, "OK");
                   alert.Show();
               }
           }, () => BTProgressHUD.Dismiss());
       }
        
        #region -= Event Handlers =-

        void HandleDriverMessageCollectionUpdated(object sender, CollectionUpdatedArgs e)
        {

            // Only updates raised by a chat controller refresh the chat card, and the refresh is
            // marshalled to the main thread.
            if (sender is Chat.ChatViewController)
                this.InvokeOnMainThread(() => _chatcell.UpdateView());
        }

        void HandleRouteInfo(object sender, EventArgs e)
        {
            // The route information is refreshed on the session before the cards redraw from it.
            Session.UpdateRouteInfo();
            UpdateView();
        }

        void HandleStatistics(object sender, EventArgs e)
        {
            return; // 0001939: Statisics screen - seems not to be required.
        }

        #endregion

        static void RemoveSessionHistory(Session session)
        {
            if (session == null)
                return;
            
            // The session's working folder is Documents, a sibling of the current directory,
            // joined with session.Key.
            var fileDirPath = Path.Combine(Directory.GetCurrentDirectory(), "..", "Documents", session.Key);
            if (!Directory.Exists(fileDirPath))
            {
                ApplicationContext.Current.Logger.Write("Removing a session folder, but it does not exist: " + fileDirPath, DORBENOMachine.LogUploaderSource);
                return;
            }

            try
            {
                // Files are deleted before subfolders, and each summary is logged. Any exception
                // logs the problem, shows an alert and returns before the success message and
                // summary cleanup.
                LogDeleteFile(FileHelper.DeleteFilesInFolder(fileDirPath));
                LogDeleteFile(FileHelper.DeleteSubFolders(fileDirPath));
            }
            catch
            {
                ApplicationContext.Current.Logger.Write("Trying to delete the folder " + fileDirPath + " but got an exception", DORBENOMachine.LogUploaderSource);
                new UIAlertView("", "Working files deletion problem", null,"OK").Show();
                return;
            }

			ApplicationContext.Current.Logger.Write("Successfully deleted the folder " + fileDirPath,DORBENOMachine.LogUploaderSource);
            _InsertedDocuments.RemoveTransactionSummaryFromRootFolder(fileDirPath);
        }

        static void LogDeleteFile(FileHelper.DeleteSummary summary)
        {
            // Each figure adds files and folders. For example, 3 files and 1 folder found, 3
            // deleted and 1 failed logs 4, 3 and 1.
            ApplicationContext.Current.Logger.Write(
                string.Format("Attempted to delete {0} files of which {1} were deleted correctly but {2} failed",
                summary.FoundFile + summary.FoundFolder, summary.DeletedFile + summary.DeletedFolder, summary.NotDeletedFile + summary.NotDeletedFolder), LogSource);
        }

        static void RemoveInstructionHistory()
        {
            _InsertedDocuments.DeleteInstructionsFolder();
        }

		void ChangeDetails(UIViewController controller)
		{
			// Does nothing while the host has not set ChangeDetail.
			if (ChangeDetail != null)
				ChangeDetail(controller);
		}

        void StartButtonEnableHandler(object sender, EventArgs e)
        {
            // the cards come with the view, which a phone's home makes only when it shows
            InvokeOnMainThread(() => { LoadViewIfNeeded(); _startbuttonCell.EnableCell(true); });
        }

        void ReleaseDesignerOutlets()
        {
        }

        #region LogOff

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        void alert_Clicked(object sender, UIButtonEventArgs e, FileHelper.LogFiles fh)
        {
            // Only the marker index -69 sent from ReportErrorAndlogs continues; a null argument or
            // any other index returns.
            if (e == null || e.ButtonIndex != -69)
                return;

            BTProgressHUD.Show("Attaching logs, Please wait...");

            // The HUD is dismissed after the log send ends, whether it succeeded or failed.
            DORBENOMachine.ChatServiceInstance.SendLog(fh).HandleAnyError(success =>
                {
                    InvokeOnMainThread(() => BTProgressHUD.Dismiss());
                    return; 
                    // 0001929: Checklist - sellaLin Support email address should not be shown after submitting logs            
                },
                () => InvokeOnMainThread(() => BTProgressHUD.Dismiss()));
        }
        #endregion
    }
}
