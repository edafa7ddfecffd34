/*
 * Each added view is kept in a list and stacked vertically beneath the close button in z-order.
 * Every layout pass re-places all listed views from the top edge, changing only their Y and
 * keeping their own X, width and height. Setting DefaultSpacing re-runs that layout;
 * EnableOuterCreme only swaps the background colour.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using UIKit;

namespace WasteOnBoard.DORBENO.SimpleViewControllers
{
	/// <summary>
	/// The view of a blocking popup: its content views stacked top to bottom with DefaultSpacing
	/// between them, an outer cream frame behind several of them, and a close button.
	/// </summary>
	public class SimpleContentView : UIView
	{
		private static readonly UIColor CremeColor = UIColor.FromRGB(245, 240, 225);
		private readonly List<UIView> _contentViews = new List<UIView>();
		private nfloat _defaultSpacing;
		private bool _enableOuterCreme;

		public SimpleContentView(CGRect frame) : base(frame)
		{
			ButtonCloseView = new UIButton(new CGRect(frame.Width - 44, 0, 44, 44));
			AddSubview(ButtonCloseView);
		}

		public UIButton ButtonCloseView { get; }

		public nfloat DefaultSpacing
		{
			get { return _defaultSpacing; }
			set { _defaultSpacing = value; LayoutContentViews(); }
		}

		public bool EnableOuterCreme
		{
			get { return _enableOuterCreme; }
			set { _enableOuterCreme = value; BackgroundColor = value ? CremeColor : UIColor.Clear; }
		}

		public bool HasContentViews { get { return _contentViews.Count > 0; } }

		public void AddContentView(UIView view)
		{
			_contentViews.Add(view);
			// Inserting below the close button keeps that button drawn above every content view.
			InsertSubviewBelow(view, ButtonCloseView);
			LayoutContentViews();
		}

		public void RemoveAllContentViews()
		{
			foreach (var view in _contentViews)
				view.RemoveFromSuperview();
			_contentViews.Clear();
		}

		private void LayoutContentViews()
		{
			nfloat top = 0;
			foreach (var view in _contentViews)
			{
				view.Frame = new CGRect(view.Frame.X, top, view.Frame.Width, view.Frame.Height);
				// With heights 40 and 60 and spacing 8, the views land at Y 0 and 48.
				top += view.Frame.Height + _defaultSpacing;
			}
		}
	}
}
