/*
 * A card-based detail screen whose content card is a page view. The page is either a plain
 * UIViewController or a UIWebViewController built from a web address and, optionally, a local
 * address. ViewDidLoad hides the shared top bar, makes the page view the content, and sets a title
 * bar showing WebTitle or Title. It then adds a header card and, if requested, a progress card.
 * When the page is a UIWebViewController with AllowBack, its links push screens onto this
 * navigation stack, and the header's back button steps the page back through its own history.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using WasteOnBoard.DORBENO.Break;
using WasteOnBoard.DORBENO.Home.Cards;
using WasteOnBoard.UIViewControllers;
using Dalvaria.WasteOnBoard.UILib;
using WasteOnBoard.RouteDetail;

namespace WasteOnBoard.DORBENO.SimpleViewControllers
{
	[Register("UICardsDetailWebViewController")]
	public class UICardsDetailWebViewController : UICardsDetailViewController
    {
		#region Fields
		private readonly bool _showProgressBar;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _webTitle;
		private const int FontSizeTitleBar = 12;
		private readonly bool _showBackButton;
		internal readonly UIViewController WebView;
		private readonly List<UIView> _webCards = new List<UIView>();

		#endregion

		#region Constructors
		/// <summary>
		/// Without an address the content is an empty UIViewController.
		/// </summary>
		public UICardsDetailWebViewController(string title, bool showProgressBar = true, bool showBackButton = true)
		{
			_showBackButton = showBackButton;
			_showProgressBar = showProgressBar;
			WebView = new UIViewController();
			Title = title;
		}

		public UICardsDetailWebViewController(string webAddress, string localAddress, string title, bool showProgressBar = true, bool showBackButton = true)
		{
			_showBackButton = showBackButton;
			_showProgressBar = showProgressBar;
			WebView = new UIWebViewController(webAddress, localAddress);
			Title = title;

		}
		public UICardsDetailWebViewController(string webAddress, string title, bool showProgressBar = true, bool showBackButton = true)
		{
			_showBackButton = showBackButton;
			_showProgressBar = showProgressBar;
			WebView = new UIWebViewController(webAddress);
			Title = title;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Shown as the navigation item's title view.
		/// </summary>
		private TitleBar TitleBar
		{
			get { return NavigationItem.TitleView as TitleBar; }
			set { NavigationItem.TitleView = value; }
		}

		public string WebTitle
		{
			set { _webTitle = value; }
		}
		#endregion

		#region Overrides
		public override void ViewDidLoad()
		{
			//hide the top bar
			LocalNotification.CurrentTopBar.Hidden = true;

			// The top bar is hidden before base.ViewDidLoad runs. UpdateView then puts the page
			// view into the cards, and the same view is recorded in _webCards.
			base.ViewDidLoad();
			UpdateView();
			_webCards.Add(WebView.View);

			//title bar
			var titleBar = new TitleBar();
			// A non-blank WebTitle wins over Title. The button is disabled so it acts only as a
			// label.
			titleBar.Items.Add(new TitleBarButton(string.IsNullOrWhiteSpace(_webTitle) ? Title : _webTitle){
				Font = UIFont.SystemFontOfSize(FontSizeTitleBar),
				TextColor = UIColor.White,
				TextAlignment = UITextAlignment.Center,
				LineBreakMode = UILineBreakMode.WordWrap,
				Enabled = false});
			TitleBar = titleBar;

			// Without a progress bar, the page view's margin constraints are changed. When that
			// view is a UIScrollView, its content size is set to its frame size.
			if (!_showProgressBar)
			{
				//allow scrollview scroll
				(WebView.View).ChangeMarginContraints(WebView.View.Constraints, new Margins(768, 0, 1024, 0));
				var scrollView = WebView.View as UIScrollView;
				if (scrollView != null)
				{
					scrollView.ContentSize = new CoreGraphics.CGSize(WebView.View.Frame.Width, WebView.View.Frame.Height);
				}

			}
			// Only a UIWebViewController with AllowBack gets ChangeScreen wired up.
			if (WebView is UIWebViewController && ((UIWebViewController)WebView).AllowBack)
			{
				//this page is not shown as a screen independently (e.g. show as a frame within a screen)
				if (WebView is UIWebViewController)
				{
					UIWebViewController viewController = (UIWebViewController)WebView;
					//allow clicking on its links
					viewController.ChangeScreen = ChangeScreen;
				}
			}

			//addition of some cards...
			var headItem = new HeadwayHeadItem(_showBackButton, false);
			// The header card follows the content. The progress card, when shown, starts at 2.
			AddCard("", headItem, false);
			if (_showProgressBar)
			{
				var progressCard = new ProgressCell();
				progressCard.SetProgress(2);
				AddCard("", progressCard, false);
			}
		}

		public override void ViewDidAppear(bool animated)
		{
			base.ViewDidAppear(animated);

			// The back handler is attached on each appearance, not in ViewDidLoad. Removing it
			// first keeps a single subscription across repeated appearances.
			if (WebView is UIWebViewController && ((UIWebViewController)WebView).AllowBack && IsViewLoaded)
			{
				var headerCard = GetFirstCard(typeof(HeadwayHeadItem)) as HeadwayHeadItem;

				if (headerCard != null)
				{
					headerCard.BackButtonClicked -= BtnBackClicked;
					headerCard.BackButtonClicked += BtnBackClicked;
				}
			}
			
		}

		#endregion

		#region Button handling methods

		private void BtnBackClicked(object sender, EventArgs e)
		{
			// Only the page's own history is stepped back; at its first page nothing happens.
			if (WebView is UIWebViewController)
			{
				UIWebViewController viewController = (UIWebViewController)WebView;

				if (viewController.WebView.CanGoBack)
				{
					viewController.WebView.GoBack();
				}
			}
		}
		/// <summary>
		/// A screen opened from a link of the page goes onto this screen's navigation stack.
		/// </summary>
		private void ChangeScreen(UIViewController controller)
		{
			NavigationController.PushViewController(controller, true);
		}
		#endregion

		#region other methods
		private void UpdateView()
		{
			// Replaces all cards with the page view alone.
			UpdateCards(new List<UIView> { WebView.View });
		}

		#endregion

		#region Manual code
		#region Outlets

		private void ReleaseDesignerOutlets ()
		{
			
		}
	
		#endregion Outlets
		#endregion Manual code
	}
}
