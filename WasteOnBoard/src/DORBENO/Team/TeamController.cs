/*
 * Shows the logged-in driver's team as a stack of cards: one for the driver, one for each valid
 * co-driver, and, while there are fewer than three co-drivers, an empty card that adds one at the
 * first free sequence number. Cards are child view controllers, and ShowCards rebuilds them from
 * scratch after each successful change the model reports; failures appear on the card concerned or
 * in an alert. Every card also receives RemoveEventHandlerFromModel and CloseTeamController, so it
 * can unsubscribe this controller and dismiss it. A top bar with a spinner shows while the model
 * reports back-end work.
 */
namespace WasteOnBoard.DORBENO.Team
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UIKit;
	using Dalvaria.WasteOnBoard.Model.DriversTeam;
	using Dalvaria.WasteOnBoard.Model;



	using Dalvaria.WasteOnBoard.UILib;
	using Foundation;
	using CoreGraphics;
	using WasteOnBoard.UIViewControllers;


	[Register ("TeamController")]
	public class TeamController : UICardsDetailViewController
	{
		#region construct

		/// <summary>
		/// Co-driver sequence numbers start at 2, so this limit gives the range 2 to 4 searched in
		/// InitCards.
		/// </summary>
		const int MaxNumberOfCoDrivers = 3;

		static UIViewController _parent;

		readonly List<UIView> _teamCards;

		DriverCard _driverCard;
		/// <summary>
		/// Keyed by DriverSequenceNumber, so co-driver cards reach the screen in sequence order.
		/// </summary>
		SortedList<int, CoDriverCard> _codriverCards;

		public TeamController (DriversTeamModel model)
		{
			Model = model;
		
			// view
			Title = Resources.GetString ("U00220"); //team";
		
			// controls
			_teamCards = new List<UIView> ();

		}

		public DriversTeamModel Model { get; private set; }

		static Session Session { get { return AppDelegateCommon.SharedInstance.Session; } }

		#endregion


		#region View lifecycle
		
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
		
			// full screen takes a peek behind navigation bar
			EdgesForExtendedLayout = UIRectEdge.None;
		
			// background image	
			View.BackgroundColor = UIColor.FromPatternImage (UIImage.FromFile ("backgrounds/IOS-DriversTeam-background.png"));
		
			// Clean all possible CoDriver CAs only the drivers CA will be there.
			Session.ActiveAssignment = null;

			// The busy bar spans the view's width at the top, 44 points high, and stays hidden
			// until OnBackEndActionStarted.
			viewBusy = new UIView (new CGRect (0, 0, View.Bounds.Width, 44)) { Hidden = true };
			lblBusyTitle = new UILabel (new CGRect (50, 0, View.Bounds.Width - 60, 44));
			activityBusy = new UIActivityIndicatorView (UIActivityIndicatorViewStyle.Gray) { Frame = new CGRect (10, 4, 36, 36) };
			viewBusy.AddSubviews (activityBusy, lblBusyTitle);
			View.AddSubview (viewBusy);

			// The first cards are built before the model handlers are attached, so no model event
			// reaches ShowCards before then.
			ShowCards ();
			Model.DriverChanged += OnDriverChanged;
			Model.CoDriverRemoved += CoDriverRemoved;
			Model.CoDriverAdded += OnCoDriverAdded;
			Model.BackEndActionStarted += OnBackEndActionStarted;
			Model.BackEndActionStopped += OnBackEndActionStopped;
		}

		/// <summary>
		/// The team's cards (the driver's, each co-driver's and the one to add a co-driver with) on
		/// the screen, in place of those shown before.
		/// </summary>
		void ShowCards ()
		{
			// Old card views leave the screen and their controllers are detached before new cards
			// are built, so repeated calls do not stack cards.
			foreach (var card in ChildViewControllers) {
				RemoveCardSafely (card.View);
				card.RemoveFromParentViewController ();
			}
			_teamCards.Clear ();
			InitCards ();
			AddChildViewController (_driverCard);
			foreach (var card in _codriverCards.Values)
				AddChildViewController (card);
			foreach (var view in _teamCards)
				AddCard (view);
		}
		

		#region Orientation and size

		public override void WillAnimateRotation (UIInterfaceOrientation toInterfaceOrientation, double duration)
		{
			base.WillAnimateRotation (toInterfaceOrientation, duration);
		
			// make all steppers resize properly
			View.SetNeedsLayout ();
		}
		

		#endregion

		#endregion

		#region Delegates handler

		void RemoveEventHandlerFromModel ()
		{
			Model.DriverChanged -= OnDriverChanged;
			Model.CoDriverRemoved -= CoDriverRemoved;
			Model.CoDriverAdded -= OnCoDriverAdded;
			Model.BackEndActionStarted -= OnBackEndActionStarted;
			Model.BackEndActionStopped -= OnBackEndActionStopped;
		


		}


		void CloseTeamController ()
		{
			// Handlers are removed before dismissing, so the model stops calling into this
			// controller once it is gone.
			RemoveEventHandlerFromModel ();
			_parent.DismissViewController (true, null);
		
		}

		void EnableDisableNavigationButtons (bool driverTeamChanged)
		{
		
		}

		void UpdateView ()
		{
			// update title
			Title = Resources.GetString ("U00220"); // "team";
		}
		
		#endregion

		#region Implementation

	
		void InitCards ()
		{	// setup team containers
		
			// drivers card
			_driverCard = new DriverCard (this, Model, Session.DriverName, Model.CurrentDriver);
			_driverCard.RemoveEventHandlerFromCard = RemoveEventHandlerFromModel;
			_driverCard.CloseTeamController = CloseTeamController;
			_teamCards.Add (_driverCard.View);
		
			// codriver card
			_codriverCards = new SortedList<int, CoDriverCard> ();
			var user = Session.LoginInfo;
			string homebaseName = "";
			// Without login info, no co-driver cards are made and only the driver card is shown.
			if (user != null) {
			
				if (user.ActiveHomebase != null)
					homebaseName = user.ActiveHomebase.Name;
				foreach (var coDriver in Model.ValidCoDrivers) {
				
					CoDriverCard coDriverCard = new CoDriverCard (Model, coDriver.DriverSequenceNumber, homebaseName, coDriver);
					coDriverCard.RemoveEventHandlerFromCard = RemoveEventHandlerFromModel;
					coDriverCard.CloseTeamController = CloseTeamController;
					
					_codriverCards.Add (coDriver.DriverSequenceNumber, coDriverCard);
				}

				// While the team has room, a card with no driver adds one at the first free sequence.
				if (Model.QuantityValidCoDrivers < MaxNumberOfCoDrivers) {
					// Enumerable.Range(2, 3) yields 2, 3 and 4; with co-drivers at 2 and 4, the
					// empty card gets 3.
					var free = Enumerable.Range (2, MaxNumberOfCoDrivers).First (n => !_codriverCards.ContainsKey (n));
					var addCard = new CoDriverCard (Model, free, homebaseName, null);
					addCard.RemoveEventHandlerFromCard = RemoveEventHandlerFromModel;
					addCard.CloseTeamController = CloseTeamController;
					_codriverCards.Add (free, addCard);
				}
				foreach (var card in _codriverCards.Values)
					_teamCards.Add (card.View);
			}
		}

		/// <summary>
		/// A co-driver added gets its card; a refusal shows on the card it was asked from.
		/// </summary>
		void OnCoDriverAdded (object sender, CoDriverAddedEventArgs e)
		{
			InvokeOnMainThread (() => {
				var user = Session.LoginInfo;
				string homebaseName = "";
				if (user != null && user.ActiveHomebase != null) { homebaseName = user.ActiveHomebase.Name; }
				CoDriverCard card;
				// Only a failed add naming a driver whose card exists is handled on that card. A
				// success, or a failure with no such card, rebuilds all the cards.
				if (!e.IsSuccesfullyAdded && e.Driver != null && _codriverCards.TryGetValue (e.Driver.DriverSequenceNumber, out card)) {
					card.UpdateAvailableCoDrivers (homebaseName);
					card.ErrorOccured (true, e.ErrorMessage);
				} else
					ShowCards ();
			});
		}

		void CoDriverRemoved (object sender, CoDriverRemovedEventArgs e)
		{
			InvokeOnMainThread (() => {
				CoDriverCard card;
				// Works like adding, except the card only shows the error and does not reload its
				// available co-drivers.
				if (!e.IsSuccesfullyRemoved && e.Driver != null && _codriverCards.TryGetValue (e.Driver.DriverSequenceNumber, out card))
					card.ErrorOccured (false, e.ErrorMessage);
				else
					ShowCards ();
			});
		}


		void OnDriverChanged (object sender, DriverTeamChangedEventArgs e)
		{
			InvokeOnMainThread (() => {
				// update driver card
				if (_driverCard != null) {
					_driverCard.ClearView ();
					_driverCard.UpdateView ();
				}

				// update codriver cards
				var user = Session.LoginInfo;
				string homebaseName = "";
				if (user != null && user.ActiveHomebase != null) { homebaseName = user.ActiveHomebase.Name; }
				foreach (var coDriver in Model.ValidCoDrivers) {
					if (_codriverCards.ContainsKey (coDriver.DriverSequenceNumber)) {
					
						var coDriverCard = _codriverCards [coDriver.DriverSequenceNumber];
						coDriverCard.ClearView ();
						coDriverCard.UpdateAvailableCoDrivers (homebaseName);
						coDriverCard.UpdateView ();
					}
				}
				// The driver and the co-drivers changed places: each card shows its new driver.
				if (e.IsSuccesfullyChanged)
					ShowCards ();
				else
					AppDelegateCommon.SharedInstance.ShowAlert ("Change driver", e.ErrorMessage, "OK");
			});
		}

	

		void OnBackEndActionStarted (object sender, BackEndActionStartedEventArgs e)
		{
			viewBusy.Hidden = false;
			lblBusyTitle.Text = e.Title;
			// Brought to the front so cards added after the bar do not cover it.
			viewBusy.Superview.BringSubviewToFront (viewBusy);
		}

		void OnBackEndActionStopped (object sender, EventArgs e)
		{
			viewBusy.Hidden = true;
		}
		
		
		#endregion
		


		#region Busy view

		void ReleaseDesignerOutlets ()
		{
		
		}

		[Outlet]
		UIActivityIndicatorView activityBusy { get; set; }

		[Outlet]
		UILabel lblBusyTitle { get; set; }

		[Outlet]
		UIView viewBusy { get; set; }

	
		#endregion
	}
}
