/*
 * Base screen that lays out views as cards in a MyCardsView built in ViewDidLoad. Cards and
 * margins set before the view loads are kept, and applied when SetupCards builds the card view. A
 * view that is no ICardItem goes in through CardItemWrapper. RebuildView replaces every card with
 * the ICardItem views it is given. UpdateCards adds and removes only table-cell cards to match a
 * given list. The static phone-idiom flag also picks the presentation style in the job helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib.MyCardView;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard.UIViewControllers
{
	[Register("UICardsViewController")]
	public class UICardsViewController : UIBaseViewController
    {
        public const int DefaultCardSpace = 20;
        public const int NoneCardSpace = 0;

        public enum Alignment
        {
            FromRight,
            Center,
            Left
        }

        private static readonly UIColor DefaultBackgroundColor;
        /// <summary>
        /// White at zero alpha; this FromRGBA overload takes components from 0 to 255.
        /// </summary>
        private static readonly UIColor TransParentColor = UIColor.FromRGBA(255, 255, 255, 0);

		private MyCardsView _cardsView;
		private bool _disposed;
		private bool _transparent;


		protected UICardsViewController(IntPtr handle) : base(handle) { }
        /// <summary>
        /// Sets Background directly, not through SetBackgroundColor, so a null colour stays null
        /// and _transparent is not set.
        /// </summary>
        protected UICardsViewController(string layout, int itemSpace, string viewName, UIColor background, NSBundle bundle) : base(layout, bundle)
		{
			Init(itemSpace, viewName);
			Background = background;
		}

		protected UICardsViewController(string layout, int itemSpace, string viewName, NSBundle bundle) : base(layout, bundle)
		{
			Init(itemSpace, viewName);
		}

		public UICardsViewController(int itemSpace, string viewName)
		{
			Init(itemSpace, viewName);
		}

		/// <summary>
		/// SetBackgroundColor turns a null colour into the transparent one.
		/// </summary>
		public UICardsViewController(int itemSpace, string viewName, UIColor background)
        {
			Init(itemSpace, viewName);
			SetBackgroundColor(background);
		}

        /// <summary>
        /// Skips Init, so ItemSpace is 0, ViewName is null and CardAlignment keeps the enum
        /// default, FromRight.
        /// </summary>
        public UICardsViewController() { }

        static UICardsViewController()
        {
            DefaultBackgroundColor = UIColor.FromRGBA(0.1f, 0.7f, 1f, 0.1f);
		}

        internal static bool UserInterfaceIdiomIsPhone
		{
			get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone; }
		}

		protected internal int ItemSpace { protected set; get; }
		protected internal bool AllowTracking { protected set; get; }
		protected internal UIColor Background { protected set; get; }
		protected internal Alignment CardAlignment { protected set; get; }
		protected internal string ViewName { protected set; get; }

		protected UIView Header
		{
			set;
			get;
		}

        internal void SetBackgroundColor(UIColor background)
		{
			if (background == null)
			{
				_transparent = true;
				Background = TransParentColor;
			}
			else
			{
				_transparent = false;
				Background = background;
			}
		}

		protected virtual void TranslateView()
		{

		}

		/// <summary>
		/// Cards default to centred, and the view is kept from extending under the bars.
		/// </summary>
		private void Init(int itemSpace, string viewName)
		{
			ModalInPopover = false;

			AutomaticallyAdjustsScrollViewInsets = false;
			EdgesForExtendedLayout = UIRectEdge.None;
            ExtendedLayoutIncludesOpaqueBars = false;

			CardAlignment = Alignment.Center;
			ItemSpace = itemSpace;
			ViewName = viewName;
		}

		public override void ViewDidLoad()
		{
			// TranslateView runs before base.ViewDidLoad, and SetupCards after it.
			TranslateView();
			base.ViewDidLoad();
			SetupCards();
		}

		public override void ViewDidDisappear(bool animated)
		{
			Logger.Debug(nameof(UICardsViewController), $"[UICardsViewController.ViewDidDisappear] {ViewName}");
			base.ViewDidDisappear(animated);
		}

		public override void ViewDidAppear(bool animated)
		{
			Logger.Debug(nameof(UICardsViewController), $"[UICardsViewController.ViewDidAppear] {ViewName}");
			base.ViewDidAppear(animated);
		}

		#region IDisposable Members

		protected override void Dispose(bool disposing)
		{
			// A second call returns at once.
			if (_disposed) return;

			try
			{
				if (disposing)
				{
					// Notification observers are removed only on an explicit dispose.
					NSNotificationCenter.DefaultCenter.RemoveObserver(UIApplication.DidEnterBackgroundNotification);
					NSNotificationCenter.DefaultCenter.RemoveObserver(UIApplication.WillEnterForegroundNotification);
				}
			}
			finally
			{
				// The base dispose always runs. _disposed is set only after it returns, so it
				// stays false if the base throws.
				base.Dispose(disposing);
			}

			_disposed = true;
		}

		#endregion

		public void TrackEvent(string category, string action, string label = "", int value = 0)
		{
		}

		public void TrackView()
		{
		}

		/// <summary>
		/// Kept here until the card view exists; SetupCards applies it.
		/// </summary>
		UIEdgeInsets _cardMargins;

		/// <summary>
		/// Space around the cards; kept for the card view made on load.
		/// </summary>
		protected void SetCardMargins(nfloat top, nfloat left, nfloat bottom, nfloat right)
		{
			_cardMargins = new UIEdgeInsets(top, left, bottom, right);
			if (_cardsView != null)
				_cardsView.Insets = _cardMargins;
		}

		internal void AddCardSafely(UIView item)
		{
			// The insert runs on the main thread. It needs the card view and, unlike AddCard, does
			// not queue cards before the view loads.
			InvokeOnMainThread(() =>
				   {
					   _cardsView.InsertCard(_cardsView.Items.Count, AsCard(item));
					   View.LayoutSubviews();
				   });
		}

		/// <summary>
		/// Stores the header and rebuilds the cards from the views currently shown.
		/// </summary>
		internal void UpdateHeader(UIView header)
		{
			Header = header;
			RebuildView(_cardsView.Items.Select(c => c.CardView));
		}

		private void SetupCards()
		{
			// Fills the view's bounds and takes the background, spacing and margins stored before
			// load.
			_cardsView = new MyCardsView(View.Bounds)
			{
				BackgroundColor = Background,
				ItemSpace = ItemSpace,
				Insets = _cardMargins,
			};

            // No visible space between Header and first element.
            Header = new UIView(new CoreGraphics.CGRect(0, 0, UIScreen.MainScreen.Bounds.Size.Width, 0.001f));
            _cardsView.Header = new CardItemWrapper(Header);

			View.AddSubview(_cardsView);
			// Sent to the back, so any other subviews of the controller's view stay above the
			// cards.
			View.SendSubviewToBack(_cardsView);

			View.Layer.BorderWidth = 0;
			View.Layer.BorderColor = UIColor.Clear.CGColor;

			View.AutosizesSubviews = false;

			View.LayoutSubviews();
			// Cards queued by AddCard before load are added here, in the order they came.
			_waitingCards.ForEach(AddCard);
		}

		public void RebuildView(IEnumerable<UIView> views)
		{
            var ui_container_views = new List<ICardItem>();

		    foreach(var v in views)
		    {
                // Views that are no ICardItem are skipped here, not wrapped as in AddCard.
                if (v is ICardItem) 
					ui_container_views.Add((ICardItem)v);
		    }

            _cardsView.RemoveAllCards();
            ui_container_views.ForEach(c => _cardsView.InsertCard(_cardsView.Items.Count, c));
		}

		public void UpdateCards(IEnumerable<UIView> views)
		{
			// A single list is used for the repeated Contains calls, so a lazy sequence is
			// enumerated only once.
			var enumerable = views as IList<UIView> ?? views.ToList();
			// Only table-cell cards take part. Example: shown cells A and B, given B and C, remove
			// A and append C, while non-cell cards stay.
			var removeList = _cardsView.Items
				.Where(c => c.CardView is UITableViewCell)
				.Where(c => (!enumerable.Contains(c.CardView))).ToList();

			var addList = enumerable
				.Where(c => c is UITableViewCell)
				.Where(c => (!_cardsView.Items.Any(i => i.CardView == c))).ToList();

			removeList.ForEach(c => _cardsView.RemoveCard(c));
			addList.ForEach(c => _cardsView.InsertCard(_cardsView.Items.Count, AsCard(c)));
		}

		internal void ShowAlert(string header, string message)
		{
			AppDelegateCommon.SharedInstance.ShowAlert(header, message, "OK");
		}

		internal void ShowAlert(AlertViewModel avm)
        {
            // The alert's single button reads OK.
            AppDelegateCommon.SharedInstance.ShowAlert(avm.Title, avm.Message, "OK");
		}

		/// <summary>
		/// Adds the card at the end; one added before the view is loaded waits for the card view made on load.
		/// </summary>
		internal void AddCard(UIView item)
		{
			if (_cardsView == null)
			{
				_waitingCards.Add(item);
				return;
			}
			_cardsView.InsertCard(_cardsView.Items.Count, AsCard(item));
			// Lays out the view again after each added card.
			View.LayoutSubviews();
		}

		/// <summary>
		/// Views added before the card view exists.
		/// </summary>
		readonly List<UIView> _waitingCards = new List<UIView>();

		/// <summary>
		/// The view of the card at the index.
		/// </summary>
		protected UIView GetCell(int index)
		{
			return _cardsView.Items[index].CardView;
		}

		/// <summary>
		/// The first card whose view is of the type, or null.
		/// </summary>
		protected UIView GetFirstCard(Type type)
		{
			// IsInstanceOfType also matches subclasses of the type.
			return _cardsView.Items.Select(c => c.CardView).FirstOrDefault(type.IsInstanceOfType);
		}

		/// <summary>
		/// Adds the card unless it is already shown.
		/// </summary>
		protected void UpdateCard(UIView item)
		{
			// A null item is ignored.
			if (item != null && !_cardsView.Items.Any(c => c.CardView == item))
				AddCard(item);
		}

		/// <summary>
		/// Cards here carry no title of their own; with once set a card already shown is not added again.
		/// </summary>
		protected void AddCard(string title, UIView item, bool once)
		{
			// The title argument is not used.
			if (once)
				UpdateCard(item);
			else
				AddCard(item);
		}

		public virtual void RemoveCardSafely(UIView item)
		{
			// A view that is not shown as a card is ignored.
			var card = _cardsView.Items.FirstOrDefault(c => c.CardView == item);
			if (card != null)
				_cardsView.RemoveCard(card);
		}

		/// <summary>
		/// A view that is no card item is shown through a wrapper.
		/// </summary>
		private static ICardItem AsCard(UIView view)
		{
			// A view that already is a card item is used as it is.
			return view as ICardItem ?? new CardItemWrapper(view);
		}

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
