/*
 * A view controller loaded from the named layout that shows one view per card name, each sized to
 * the view's bounds. Its Back button raises BackPressed and then pops the screen.
 */
using System.ComponentModel;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.UIViewControllers
{
	[Register ("SingleCardViewController")]
	public class SingleCardViewController : UIViewController
	{
		#region constructors + methods

		public SingleCardViewController (string layout) : base (layout, null)
		{
			// set the tab bar title
			TabBarItem.Title = "Details";
		}

		/// <summary>
		/// Replaces the fixed "Details" title set in the constructor with the localized one.
		/// </summary>
		public virtual void Translate()
		{
			TabBarItem.Title = Resources.GetString(Resources.Ids.Common.Details);
		}

		/// <summary>
		/// A handler that sets Cancel on the arguments keeps the screen; otherwise the screen is
		/// popped.
		/// </summary>
		public CancelEventHandler BackPressed;

		private readonly System.Collections.Generic.Dictionary<string, UIView> _cards = new System.Collections.Generic.Dictionary<string, UIView>();

		/// <summary>
		/// Shows card in place of the card shown under that name, filling the view.
		/// </summary>
		public void ReplaceCardWithCard(string name, UIView card)
		{
			UIView old;
			if (_cards.TryGetValue(name, out old))
				old.RemoveFromSuperview();
			_cards[name] = card;
			// The frame is set once, at insertion, from the view's current bounds.
			card.Frame = View.Bounds;
			View.AddSubview(card);
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			var barButton = new UIBarButtonItem
			{
				Title = "Back",
				Style = UIBarButtonItemStyle.Bordered
			};

			barButton.Clicked += (sender, e) =>
			{
				InvokeOnMainThread(() =>
				{
					var args = new CancelEventArgs();
					BackPressed?.Invoke(this, args);
					bool back = !args.Cancel;
                    // Popping needs a navigation controller around this screen.
                    if (back)
                        NavigationController.PopViewController(true);
				});
			};

			NavigationItem.LeftBarButtonItem = barButton;
		}

		protected virtual void UpdateBackButton(bool enabled)
		{
		}

		#endregion

		#region outlets

		private void ReleaseDesignerOutlets ()
		{
		}

		#endregion
	}
}
