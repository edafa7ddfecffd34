/*
 * Shows one break card per valid driver, plus a location card, and keeps them in step with the
 * break events of a DriversTeamModel. The constructor subscribes the four break-result events.
 * ViewDidLoad then sets up the navigation bar, builds the cards and starts a one-second timer that
 * refreshes every card's duration. A break that starts or ends marks the card of the first current
 * break as InBreak or Working, and tells the _enableList callback whether any break is running.
 * _driverBreakCards and _cardViews are rebuilt together by InitCards. Leaving the screen stops the
 * timer and unsubscribes the events, and ViewDidAppear rebuilds the cards if they were removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using BigTed;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Util;
using Dalvaria.WasteOnBoard.Model.DriversTeam;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using WasteOnBoard.UIViewControllers;
using WasteOnBoard.DORBENO.Viewmodels;
using CoreLocation;
using Foundation;
using UIKit;

namespace WasteOnBoard.DORBENO.Break
{
    [Register("StartBreakViewController")]
    public partial class BreakViewController : UICardsDetailViewController
    {

        /// <summary>
        /// Passed to TimeSpan.FromSeconds in StartTimer, so the durations refresh once per second.
        /// </summary>
        private const double IntervalMs = 1.0;
        /// <summary>
        /// Keyed by DriverSequenceNumber and filled only by InitCards. SortedList.Add throws on a
        /// key already present, so every caller clears this before calling InitCards.
        /// </summary>
        private SortedList<int, DriverBreakCard> _driverBreakCards;
        /// <summary>
        /// Null until the first InitCards call. Each rebuild replaces it, and LocationChange and
        /// UpdateView refresh it.
        /// </summary>
        private BreakLocationCard _locationCard;

        private static readonly String ErrorStr=null;
        /// <summary>
        /// Views added by the last InitCards call. Null means the cards have been removed, which
        /// ViewDidAppear takes as the signal to rebuild them.
        /// </summary>
        private List<UIView> _cardViews;
        /// <summary>
        /// Callback from SetEnableList; it receives true only when neither a driver break nor a
        /// team break is current.
        /// </summary>
        private Action<bool> _enableList;
        /// <summary>
        /// Guards InitCards so that two rebuilds cannot interleave their adds to the screen and the
        /// dictionary.
        /// </summary>
        private readonly Object _syncRoot;
        /// <summary>
        /// Reset to 0 whenever a rotation rebuilds the cards.
        /// </summary>
        public int NumberOfResponsesReceived { get; private set; }
        private DriversTeamModel DriversTeamModel { get; set; }
        private readonly bool _centered;
        /// <summary>
        /// The repeating refresh timer; null whenever no timer is running.
        /// </summary>
        private NSTimer _timer;

        public class Builder
        {
            private Action<bool> _enableList;
            private bool? _centered = null;

            public Builder()
            {}

            
        }

        /// <summary>
        /// The model events are subscribed here and again each time the view appears, and
        /// unsubscribed when it disappears.
        /// </summary>
        private BreakViewController(DriversTeamModel model, bool center = false)
        {
            DriversTeamModel = model;
            //Initialise
            _centered = center;
            _syncRoot = new Object();
            //End Initialise
            _driverBreakCards = new SortedList<int, DriverBreakCard>();
            SubscribeModelEndEvents();
        }

        #region EventHandler

        /// <summary>
        /// Each handler is removed before it is added, and removing a handler that is not attached
        /// does nothing. So the constructor and every ViewDidAppear can call this and still leave
        /// exactly one subscription per event.
        /// </summary>
        private void SubscribeModelEndEvents()
        {
            DriversTeamModel.DriverBreakStarted -= DriverBreakStarted;
            DriversTeamModel.DriverBreakStarted += DriverBreakStarted;
            DriversTeamModel.TeamBreakStarted -= TeamBreakStarted;
            DriversTeamModel.TeamBreakStarted += TeamBreakStarted;
            DriversTeamModel.DriverBreakEnded -= DriverBreakEnded;
            DriversTeamModel.DriverBreakEnded += DriverBreakEnded;
            DriversTeamModel.TeamBreakEnded -= TeamBreakEnded;
            DriversTeamModel.TeamBreakEnded += TeamBreakEnded;          
        }
      

        #endregion

        #region ViewCycle
        /// <summary>
        /// Detaches the same four break handlers, but only when a model is present.
        /// </summary>
        public override void ViewDidUnload()
        {
            if (DriversTeamModel != null)
            {
                DriversTeamModel.DriverBreakStarted -= DriverBreakStarted;
                DriversTeamModel.TeamBreakStarted -= TeamBreakStarted;
                DriversTeamModel.DriverBreakEnded -= DriverBreakEnded;
                DriversTeamModel.TeamBreakEnded -= TeamBreakEnded;
            }
            base.ViewDidUnload();            
        }



        /// <summary>
        /// The navigation bar is set up first because it reads the break register. The cards come
        /// next, and the timer last because its ticks update the cards.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            UpdateNavigationBar();
            InitCards();
            StartTimer();
        }

        /// <summary>
        /// The timer is stopped and the model events unsubscribed when the view leaves the screen,
        /// so neither the per-second refresh nor the break events reach it while hidden.
        /// </summary>
        public override void ViewDidDisappear(bool animated)
        {
            StopTimer();
            DriversTeamModel.DriverBreakStarted -= DriverBreakStarted;
            DriversTeamModel.TeamBreakStarted -= TeamBreakStarted;
            DriversTeamModel.DriverBreakEnded -= DriverBreakEnded;
            DriversTeamModel.TeamBreakEnded -= TeamBreakEnded;
            base.ViewDidDisappear(animated);
        }

        public override void ViewDidAppear(bool animated)
        {
            // The cards removed when the screen was closed are built again when it shows again. The
            // card dictionary is cleared first, because Add would throw on positions already present.
            if (_cardViews == null)
            {
                _driverBreakCards.Clear();
                InitCards();
            }
            // Refreshes the location card and asks for a new layout.
            UpdateView(true);
            // StartTimer stops any earlier timer first, so repeated appearances still leave a
            // single timer.
            StartTimer();
            SubscribeModelEndEvents();
           
            base.ViewDidAppear(animated);
        }

        /// <summary>
        /// With no current driver break and no current team break, the callback gets true. With
        /// either one running, it gets false. Nothing is called when no callback has been set.
        /// </summary>
        private void UpdateEnableList()
        {
            var notBreaking = DriversTeamModel.CurrentDriverBreak == null && DriversTeamModel.CurrentTeamBreak == null;

            if (_enableList != null) _enableList(notBreaking);
        }


        /// <summary>
        /// Both orientations take the screen width and refresh the durations. The number of cards
        /// that fit is then compared with the current driver-card count, and the cards are rebuilt
        /// when the two differ.
        /// </summary>
        public override void WillAnimateRotation(UIInterfaceOrientation toInterfaceOrientation, double duration)
        {
            int widthToConsider = 0;
            if ((toInterfaceOrientation == UIInterfaceOrientation.LandscapeLeft) ||
                (toInterfaceOrientation == UIInterfaceOrientation.LandscapeRight))
            {
                widthToConsider = (Int32)UIScreen.MainScreen.Bounds.Width;
                UpdateDriverCardsForDuration();
            }
            else
            {
                widthToConsider = (Int32)UIScreen.MainScreen.Bounds.Width;
                UpdateDriverCardsForDuration();
            }

            // Integer division. For example, a width of 1024, a spacing of 10 and a card width of
            // 300 give 1024 / 320 = 3. InitCards still makes one card per valid driver whatever
            // this count is.
            var cardsToSet = widthToConsider / (2 * UiConstants.CardCollectionSpacing + DriverBreakCard.DimCardWidth);

            if (cardsToSet != _driverBreakCards.Values.Count)
            {
                NumberOfResponsesReceived = 0;
                // Must come before InitCards, whose Add would otherwise throw on the positions
                // that are already present.
                _driverBreakCards.Clear();
                InitCards();
            }
        }

       
        #endregion

        #region DriverBreak/TeamBreak

        /// <summary>
        /// An error is shown as a toast. Otherwise the card is marked as in break only while no
        /// team break is current. Either way, the enable state is reported again.
        /// </summary>
        private void DriverBreakStarted(object sender, DriverBreakResultEventArgs e)
        { 
            if (e.DriverBreak.Error != null)
            {
                
                BTProgressHUD.ShowToast(e.DriverBreak.Error.Message, UiConstants.BtProgressHudOptions);
            }
            else if (DriversTeamModel.CurrentTeamBreak == null)
            {
                UpdateDriverCards(true);
            }
            UpdateEnableList();
        }

        /// <summary>
        /// Only the first entry of DriverBreaksCurrent is used. When there is no current break, or
        /// no card at that position, nothing changes. Passing true sets the card to InBreak, and
        /// false sets it to Working.
        /// </summary>
        private void UpdateDriverCards(bool started)
        {
            var driverResult = DriversTeamModel.DriverBreaksCurrent.FirstOrDefault();
            var driver = driverResult != null ? driverResult.Driver : null;

            if (started)
            {
                DriverBreakCard card;
                if (driver != null && _driverBreakCards.TryGetValue(driver.DriverSequenceNumber, out card))
                    card.UpdateSelected(Driver.DriverActivity.InBreak);
            }
            else
            {
                if (driver != null)
                {
                    DriverBreakCard card;
                    if (_driverBreakCards.TryGetValue(driver.DriverSequenceNumber, out card))
                        card.UpdateSelected(Driver.DriverActivity.Working);
                }

            }
        }
   
        /// <summary>
        /// Removes the card views InitCards kept in _cardViews and the model handlers it added with
        /// them. The driver-card dictionary has to be cleared separately.
        /// </summary>
        private void CleanDriverCards()
        {
            if (_cardViews != null)
            {
                foreach (var view in _cardViews)
                    RemoveCardSafely(view);
                // Setting this to null is what makes ViewDidAppear rebuild the cards.
                _cardViews = null;
                // Detaches the two handlers InitCards attached, so each rebuild leaves one of
                // each.
                DriversTeamModel.PropertyChanged -= LocationChange;
                DriversTeamModel.DriverBreakStarting -= OnCurrentDriverSelected;
            }
        }
        
        /// <summary>
        /// Unlike DriverBreakStarted, a successful team break updates the first current driver's
        /// card without checking anything else.
        /// </summary>
        private void TeamBreakStarted(object sender, TeamBreakResultEventArgs e)
        {
            if (e.TeamBreak.Error != null)
            {
                BTProgressHUD.ShowToast(e.TeamBreak.Error.Message, UiConstants.BtProgressHudOptions);
            }
            else
            {
                UpdateDriverCards(true);
            }
            UpdateEnableList();

        }

        /// <summary>
        /// On success, the card of the first current break goes back to Working. Errors are only
        /// shown as a toast.
        /// </summary>
        private void DriverBreakEnded(object sender, DriverBreakResultEventArgs e)
        {
            if (e.DriverBreak.Error != null)
            { 
                BTProgressHUD.ShowToast(e.DriverBreak.Error.Message, UiConstants.BtProgressHudOptions); 
            }
            else
            {
                UpdateDriverCards(false); 
            }

            
            UpdateEnableList();
        }

        /// <summary>
        /// Handled the same way as a driver break ending: a toast on error, otherwise the first
        /// current break's card goes back to Working.
        /// </summary>
        private void TeamBreakEnded(object sender, TeamBreakResultEventArgs e)
        {
            if (e.TeamBreak.Error != null)
            {
                BTProgressHUD.ShowToast(e.TeamBreak.Error.Message, UiConstants.BtProgressHudOptions);
            }
            else
            {
                UpdateDriverCards(false);
            }
            
            UpdateEnableList();
        }




        /// <summary>
        /// Only stores the callback. It is first called on the next InitCards or break event.
        /// </summary>
        public void SetEnableList(Action<bool> enableList)
        {
            _enableList = enableList;
          
        }

        #endregion

        #region ViewSetup

        /// <summary>
        /// Rebuilds the cards under the lock, ordered by position, with their PropertyChanged and
        /// DriverBreakStarting handlers; CleanDriverCards removes the earlier ones first.
        /// </summary>
        private void InitCards()
        {
            lock (_syncRoot)
            {
                // Removes the earlier views and handlers. It does not clear _driverBreakCards, so
                // the caller must already have done that.
                CleanDriverCards();
                _cardViews = new List<UIView>();

                // Cards are added to the screen in ascending DriverSequenceNumber.
                foreach (var driver in DriversTeamModel.ValidDrivers.OrderBy(driver => driver.DriverSequenceNumber))
                {
                    // A driver with no entry in the break register gets a card with a null
                    // BreakResult.
                    var breakResult = DriversTeamModel.DriverBreaksRegister.ContainsKey(driver.DriverSequenceNumber)
                                          ? DriversTeamModel.DriverBreaksRegister[driver.DriverSequenceNumber]
                                          : null;

                    var card = new DriverBreakCard(driver, DriversTeamModel) { BreakResult = breakResult };

                    AddCardSafely(card.View);
                    _cardViews.Add(card.View);
                    _driverBreakCards.Add(driver.DriverSequenceNumber, card);
                }

                // The location card is always added last, after every driver card.
                _locationCard = new BreakLocationCard(DriversTeamModel);
                AddCardSafely( _locationCard.View);
                _cardViews.Add(_locationCard.View);
                // LocationChange updates the location card when CurrentLocation changes.
                DriversTeamModel.PropertyChanged += LocationChange;
                // With no location yet, a spinner is shown. Otherwise "Success!" is shown for 2
                // seconds.
                if (DriversTeamModel.CurrentLocation == null)
                {
                    BTProgressHUD.Show(@"Looking up your location...", UiConstants.BtProgressHudOptions);
                }
                else
                {
                    BTProgressHUD.ShowSuccessWithStatus("Success!", 2);
                }

                if (DriversTeamModel != null)
                {
                    // DriverBreakStarting is attached here rather than in SubscribeModelEndEvents,
                    // so it lives and dies with the cards and CleanDriverCards removes it.
                    DriversTeamModel.DriverBreakStarting += OnCurrentDriverSelected;
                }

                // Reports the enable state for the cards just built.
                UpdateEnableList();
            }
        }

        /// <summary>
        /// The four listed roles, and a null role, get a left button; any other role throws. If the
        /// register holds as many entries as there are valid drivers and every entry is Finished, a
        /// cancel-styled button asks for confirmation and sends the breaks. For example, 3 drivers
        /// with 3 Finished entries get the confirm button, while 3 drivers with 2 entries get Back.
        /// Only the counts are compared, not the keys.
        /// </summary>
        private void UpdateNavigationBar()
        {
            // The left button is made 15 points narrower than the standard button width.
            int buttonWidth = (int)(UiConstants.StandardButtonSize.Width - 15);
            var employeeId = DriversTeamModel.GetEmployeeId();
            switch (employeeId)
            {
                case TeamRoleId.Driver:
                case TeamRoleId.Operator:
                case TeamRoleId.Vehicle:
                case TeamRoleId.Scanner:
                case null:
                    if ((DriversTeamModel.DriverBreaksRegister.Count == DriversTeamModel.ValidDrivers.Count)
                    &&(DriversTeamModel.DriverBreaksRegister.Values.All(
                                x => x != null && x.State == DriverBreakState.Finished)))
                    {
                        var cancelBarButton = new UIBarButtonItem(string.Empty, UIBarButtonItemStyle.Bordered, (sender, e) =>
                        {
                            ShowConfirmPopupBreakRegistration();
                        });
                        cancelBarButton.CreateCancelButton(buttonWidth);
                        NavigationItem.LeftBarButtonItem = cancelBarButton;
                    }
                    else
                    {
                        var backBarButton = new UIBarButtonItem("Back", UIBarButtonItemStyle.Bordered, (sender, e) =>
                            {
                                // Back closes the screen without sending anything.
                                CloseStartBreakViewController(false);
                            });
                        NavigationItem.LeftBarButtonItem = backBarButton;
                        backBarButton.Width = buttonWidth;
                    }
                    break;
                default:
                    throw new Exception("Cannot Update Navigation Bar as the team role "+employeeId + " is not used within StartBreakViewController for Source Separated");
            }
            
            
        }

        /// <summary>
        /// Only the location card is refreshed here; the driver cards are left to the timer and the
        /// break events.
        /// </summary>
        private void UpdateView(bool fromDidload)
        {
            if (_locationCard != null)
                _locationCard.UpdateView();
            View.SetNeedsLayout();
        }

        #endregion

        #region CurrentDriverSelected/ShowConfirmPopupBreakRegistration

       

        /// <summary>
        /// Anything other than a PropertyChanged for "CurrentLocation" is ignored.
        /// </summary>
        internal void LocationChange(object sender, EventArgs e)
        {
           if(e is PropertyChangedEventArgs)
            {
                var pe = e as PropertyChangedEventArgs;
                if (pe.PropertyName.Equals("CurrentLocation"))
                    _locationCard.UpdateView();
            }
        }

        /// <summary>
        /// Passes the accept URI to the selected driver's card. It then refreshes the card for the
        /// first current break, if a break is running.
        /// </summary>
        private void OnCurrentDriverSelected(object sender, DriverBreakEventArgs e)
        {
            // Used only in the log messages below, which append this driver's name, or an empty
            // string when there is none.
            var driverCar4 = this.DriversTeamModel.ValidDrivers.FirstOrDefault(d => d.DriverSequenceNumber == 4);
            DriverBreakCard driverBreakCard;
            if (e != null && e.DriverBreak != null && e.DriverBreak.Driver != null)
            {
                Logger.Debug("StartBreakViewController", "InitCards PCD new AS " + DateTime.UtcNow.ToString() + " " + (driverCar4 != null ? driverCar4.Name : string.Empty));
                // TryGetValue leaves the card null when the position is missing, so the null check
                // below skips it.
                _driverBreakCards.TryGetValue(e.DriverBreak.Driver.DriverSequenceNumber, out driverBreakCard);
                if (driverBreakCard != null)
                {
                    Logger.Debug("StartBreakViewController", "InitCards PCD new AS Driver Break Card UriAcceptDriver assign " + DateTime.UtcNow.ToString() + " " + (driverCar4 != null ? driverCar4.Name : string.Empty));
                    driverBreakCard.UriAcceptDriver = e.UriAcceptDriver;
                }
                // Without a current break, only the accept URI is passed on and no duration is
                // refreshed.
                if (!DriversTeamModel.DriverBreaksCurrent.Any())
                    return;
                _driverBreakCards.TryGetValue(DriversTeamModel.DriverBreaksCurrent.First().Driver.DriverSequenceNumber, out driverBreakCard);
                if (driverBreakCard != null)
                {
                    Logger.Debug("StartBreakViewController", "InitCards remove queue host " + DateTime.UtcNow.ToString() + " " + (driverCar4 != null ? driverCar4.Name : string.Empty));
                    driverBreakCard.UpdateDuration();
                }

            }
        }

        /// <summary>
        /// Only the YES action is given; it closes the screen with sendMessages true.
        /// </summary>
        private void ShowConfirmPopupBreakRegistration()
        {
            var actionSheet = new MRCAlertView("Confirm", "Are you sure you would like to send the list?",
                                  () =>
                                  { CloseStartBreakViewController(true); }, "YES", "NO");
            actionSheet.Show();
        }

        /// <summary>
        /// The timer and spinner are stopped and the cards removed before navigating; ViewDidAppear
        /// builds the cards again if the screen shows again.
        /// </summary>
        private void CloseStartBreakViewController(bool sendMessages)
        {
            StopTimer();
            BTProgressHUD.Dismiss(); //stop the spinner
            
            // Needed if the user pressed the back button
            CleanDriverCards();
            // Pops back to the second controller on the navigation stack, so the stack must hold
            // at least two.
            TopViewController.PopToViewController(TopViewController.ViewControllers[1], true);
            if(sendMessages)
            {
                // The breaks are registered with the model only after the pop has started, and
                // only on the confirmed path.
                DriversTeamModel.RegisterBreaks();
            }

            
        }

        #endregion

        #region Timer

        /// <summary>
        /// Called by the timer every second and on rotation; each card recomputes its own duration.
        /// </summary>
        private void UpdateDriverCardsForDuration()
        {
            foreach (var driverCard in _driverBreakCards.Select(c => c.Value))
                driverCard.UpdateDuration();
        }

        public void StartTimer()
        {
            // StopTimer always leaves _timer null, so the check below always creates a new timer
            // and at most one runs.
            StopTimer();
            if (_timer == null)
                _timer = NSTimer.CreateRepeatingScheduledTimer(TimeSpan.FromSeconds(IntervalMs), timer => UpdateDriverCardsForDuration());
        }

        public void StopTimer()
        {
            // Invalidate removes the timer from its run loop. Nulling the field lets StartTimer
            // create a fresh one.
            if (_timer != null)
                _timer.Invalidate();
            _timer = null;
        }
        #endregion

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
