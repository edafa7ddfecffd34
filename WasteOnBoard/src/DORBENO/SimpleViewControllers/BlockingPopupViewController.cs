/*
 * Keeps a list of views for a popup and lays them out through its SimpleContentView. Each AddView
 * or RemoveView call changes the list and recomputes spacing and the outer background. UpdateView
 * then rebuilds the content view from the list and stores the total height.
 */
using WasteOnBoard.UIViewControllers;

namespace WasteOnBoard.DORBENO.SimpleViewControllers
{
	using System;
	using System.Collections.Generic;
	using Foundation;
	using UIKit;
	using Dalvaria.WasteOnBoard.UILib.MyCardView;
	using Dalvaria.WasteOnBoard.Util;
	using WasteOnBoard.DORBENO.Cards;
	using CoreGraphics;
	

	[Register("BlockingPopupViewController")]
	public class BlockingPopupViewController : UICardsViewController
	{
		private static readonly UIColor DefaultBackGroundColor = null;
		private static readonly UIColor TransparentColor = UIColor.Clear;
		private const float DefaultSpacing = 10f;

		public BlockingPopupViewController (List<UIView> views, bool enableClose, bool allowTracking)
		{
			// The caller's list is kept by reference, so the Add and Remove calls change that same
			// list.
			_views = views;
			_enableClose = enableClose;
		}
		
		public nfloat TotalHeightOfViews { get; private set; }
		
		public override void LoadView ()
		{
			View = new SimpleContentView (UIScreen.MainScreen.Bounds);
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			
			// setup views
			UpdateView ();
		}

		public void UpdateView ()
		{
			InvokeOnMainThread (() => {
				// allow touches outside view area
				View.BackgroundColor = TransparentColor;

				// find reference to current view
				SimpleContentView contentView = (SimpleContentView)View;

				// More than one view gets 10 points of spacing and the outer background; a single
				// view gets neither.
				if (_views.Count > 1) {
					contentView.DefaultSpacing = DefaultSpacing;
				} else {
					contentView.DefaultSpacing = 0;
				}

				contentView.EnableOuterCreme = _views.Count > 1;
				// Existing content views are removed first, so each call re-adds the whole list
				// once.
				if (contentView.HasContentViews) {
					contentView.RemoveAllContentViews ();
				}
				nfloat totalHeight = 0;
				foreach (var view in _views) {
					contentView.AddContentView (view);
					totalHeight += view.Frame.Height + DefaultSpacing;
				}
				// Each view adds its height plus 10, then one 10 is taken off: heights 100 and 60
				// give 100 + 10 + 60 + 10 - 10 = 170. The constant applies even when the content
				// view's spacing is 0, and an empty list gives -10.
				TotalHeightOfViews = totalHeight - DefaultSpacing;
				if (_enableClose) {
					contentView.ButtonCloseView.Alpha = 1.0f;
				} else {
					contentView.ButtonCloseView.Alpha = 0.0f;
				}
			});
		}
		
		public void AddView (UIView view, int position)
		{
			// The position must lie between 0 and the current count, or List.Insert throws.
			_views.Insert (position, view);

			// update UI
			UpdateEmptyView ();
		}
		
		private void UpdateEmptyView ()
		{
			// update background view
			SimpleContentView contentView = (SimpleContentView)View;
			contentView.EnableOuterCreme = _views.Count > 1;
			if (_views.Count > 1) {
				contentView.DefaultSpacing = DefaultSpacing;
			} else {
				contentView.DefaultSpacing = 0;
			}

			// shrink or grow
			UpdateView ();
		}
		
		public void RemoveView (int position)
		{
			// update control
			_views.RemoveAt (position);

			// update UI
			UpdateEmptyView ();
		}

		/// <summary>
		/// A view not in the list leaves it unchanged, but the layout is still rebuilt.
		/// </summary>
		public void RemoveView (UIView view)
		{
			// update control
			_views.Remove (view);

			// update UI
			UpdateEmptyView ();
		}

		public void UpdateCloseButtonHandler (Action handle)
		{
			InvokeOnMainThread (() => {
			});
		}

		public void EnableClose (bool enable)
		{
			InvokeOnMainThread (() => {
			});
		}

		readonly List<UIView> _views;
		readonly bool _enableClose;
		SimpleButtonCell _closeButtonView;
		

		void ReleaseDesignerOutlets ()
		{
		
		}
	}
}
