/*
 * A static collection of UIKit helpers used across the UI library. The label helpers choose text
 * and colour by whether a value is blank, falling back to a placeholder or highlighted text. The
 * text-field helpers set border and enabled state and install character filters through
 * ShouldChangeCharacters. Other helpers give buttons stretchable backgrounds, give views a layer
 * shadow and stack subviews vertically. A static dictionary keeps one ImageSpinAnimator per view
 * for StartSpinView and StopSpinView, and ViewPresenter is a lazily created shared instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.ExtensionMethods;

namespace Dalvaria.WasteOnBoard.UILib
{
	public static class Helpers
	{
		/// <summary>
		/// Selects which characters RestrictTextInputCharacters lets into a text field.
		/// </summary>
		public enum NumberRestriction
		{
			None,
			Decimal,
			PositiveDecimal,
			Integer,
			PositiveInteger
		}

		/// <summary>
		/// Base value that GetSectionAndRowFromTag subtracts from a tag.
		/// </summary>
		private static nint _magicNum = 12345;
		private class MyUITextFieldDelegate: UITextFieldDelegate
		{
			NumberRestriction m_restriction;
			public readonly string ValidChars;

			public MyUITextFieldDelegate(string validChar)
			{ 
				ValidChars = validChar;
			}

			public MyUITextFieldDelegate(NumberRestriction restriction)
			{
				m_restriction = restriction;
			}
		}
		/// <summary>
		/// One animator per view, created on the first StartSpinView for that view and kept
		/// afterwards.
		/// </summary>
		private static readonly Dictionary<UIView, ImageSpinAnimator> m_spinAnimators = new Dictionary<UIView, ImageSpinAnimator> ();
		
		private static ViewPresenter _viewPresenter;

		#region label text formatting	

		/// <summary>
		/// Blank text (null, empty or whitespace) is replaced by highlightedText if that has
		/// content, otherwise by placeholder or an empty string, and is drawn grey. Non-blank text
		/// is black.
		/// </summary>
		public static void FormatLabelText (UILabel label, string text, string placeholder, string highlightedText)
		{ 
			var color = UIColor.Black;

			if (string.IsNullOrWhiteSpace(text)) {

				if (!string.IsNullOrWhiteSpace (highlightedText)) { 
					text = highlightedText;
				} else {
					text = placeholder ?? "";
				}
				color = UIColor.Gray;
			}
			
			label.AttributedText = new NSAttributedString (text, foregroundColor: color);

		}

		public static void SetTextAndStyle(UILabel label, int count) 
		{
			label.Text = count.ToString();
			label.TextColor = UIColor.Black;
		}

		public static void SetTextAndStyle(UILabel label, double count) 
		{
			label.Text = count.ToString();
			label.TextColor = UIColor.Black;
		}

		public static void SetTextAndStyle(UILabel label, string text) 
		{
			label.Text = text;
			label.TextColor = UIColor.Black;
		}

		/// <summary>
		/// Blank text is replaced by highlighted in dark grey if that has content, otherwise by
		/// textWhenNull (or an empty string) in light grey. Non-blank text is black.
		/// </summary>
		public static void SetTextAndStyle(UILabel label, string text, string textWhenNull, string highlighted) 
		{
			if (String.IsNullOrWhiteSpace(text)) {
			
				if (!String.IsNullOrWhiteSpace (highlighted)) { 
					label.Text = highlighted;
                    label.TextColor = UIColor.DarkGray;
				} else {
                    label.Text = textWhenNull ?? "";
					label.TextColor = UIColor.LightGray;
				}

			} else {
				label.Text = text;
				label.TextColor = UIColor.Black;
			}

		}

		/// <summary>
		/// Blank text is replaced by textWhenNull, or an empty string, in light grey. Non-blank
		/// text is black.
		/// </summary>
		public static void SetTextAndStyle(UILabel label, string text, string textWhenNull) 
		{
			if (String.IsNullOrWhiteSpace(text)) {
				
				if (!String.IsNullOrWhiteSpace (textWhenNull)) { 
					label.Text = textWhenNull;
					label.TextColor = UIColor.LightGray;
				} else {
                    label.Text = "";
					label.TextColor = UIColor.LightGray;
				}
				
			} else {
				label.Text = text;
				label.TextColor = UIColor.Black;
			}

		}

        /// <summary>
        /// Sets the text of the time.
        /// </summary>
        /// <param name="label">Label</param>
        /// <param name="time">Time</param>
        /// <param name="textWhenNull">Text when null</param>
        public static void SetTextAndStyle(UILabel label, DateTime time, string textWhenNull) 
		{
            // DateTime.MinValue counts as no time. Any other value shows as the current culture's
            // short time, so the date part is dropped.
            if (time == DateTime.MinValue)
            {
                label.Text = textWhenNull ?? "";
                label.TextColor = UIColor.LightGray;
            }
			else
			{
				label.Text = time.ToString("t");
				label.TextColor = UIColor.Black;
			}			
		}

		public static void SetTextAndStyle(UILabel label, TimeSpan timeSpan, string textWhenNull) 
		{
			// The span is added to today's midnight and shown as a time of day. 14:30 shows as
			// 14:30's short time, 25 hours shows 1:00, and TimeSpan.Zero shows midnight rather
			// than textWhenNull.
			var t = DateTime.Today.Add(timeSpan);
			SetTextAndStyle (label, t, textWhenNull);
		}
	
		#endregion
	
		#region UITextField text formatting

		/// <summary>
		/// Editable fields get a line border and are enabled; others lose the border and are
		/// disabled.
		/// </summary>
		public static void SetTextFieldStyle (UITextField textField, bool editable)
		{
			if (editable) {				
				textField.BorderStyle = UITextBorderStyle.Line;
				textField.Enabled = true;

			} else {
				textField.BorderStyle = UITextBorderStyle.None;
				textField.Enabled = false;
			}
		}

		public static void SetTextFieldStyle (UITextField textField, string text, bool editable) 
		{
			textField.Text = text;
			SetTextFieldStyle (textField, editable); 
		}

		#endregion

		#region some utility methods

		/// <summary>
		/// A null path is ignored; otherwise the row is scrolled to the middle of the table with
		/// animation.
		/// </summary>
		public static void EnsureRowVisibleInTable (UITableView tableview, NSIndexPath index)
		{
			if (index != null)
			{
				Console.WriteLine(">>>> EnsureRowVisible : " + index);
				tableview.ScrollToRow(index, UITableViewScrollPosition.Middle, true);
			}
		}

		public static void EnsureRowVisibleInTable (UITableView tableview, int row, int section)
		{
			var indexPath = NSIndexPath.FromRowSection (row, section);
			EnsureRowVisibleInTable (tableview, indexPath);
		}

		/// <summary>
		/// Sets unlimited lines and word wrap, then SizeToFit resizes the label to its text.
		/// </summary>
		public static void MakeLabelAutoFit (UILabel label) 
		{ 
			label.Lines = 0;
			label.LineBreakMode = UILineBreakMode.WordWrap;
			label.SizeToFit ();

			label.LayoutIfNeeded ();
		}

		/// <summary>
		/// Section is (tag - _magicNum) / 10000 using integer division, and row is what is left
		/// after removing section x 10000 and _magicNum. Tag 32348 gives section 2, row 3.
		/// </summary>
		public static void GetSectionAndRowFromTag(nint tag, out nint section, out nint row)
		{
			section = (tag - _magicNum) / 10000;
			row = tag - section * 10000 - _magicNum;
		}

		/// <summary>
		/// The outer 20 points on the left and right stay fixed, and the middle stretches with the
		/// button's width.
		/// </summary>
		public static void SetStrechableButtonImage(UIButton button, string imageFile)
		{
			var normalImage = UIImage.FromFile(imageFile);
			normalImage = normalImage.CreateResizableImage (new UIEdgeInsets (0, 20, 0, 20), UIImageResizingMode.Stretch);
			button.SetBackgroundImage(normalImage, UIControlState.Normal);
		}

		public static void SetStrechableButtonImage(UIButton button, string imageFile, UIControlState state)
		{
			var normalImage = UIImage.FromFile(imageFile);

			var margins = new UIEdgeInsets (0, 20, 0, 20);
			normalImage = normalImage.CreateResizableImage (margins, UIImageResizingMode.Stretch);
			button.SetBackgroundImage(normalImage, state);
		}

		/// <summary>
		/// The highlighted state always uses blue_button_over.png; bkgrndImage applies only to the
		/// normal state. Titles are white, and light grey while highlighted.
		/// </summary>
		public static void SetDefaultButtonStyle(UIButton button, string bkgrndImage)
		{
			SetStrechableButtonImage (button, "blue_button_over.png", UIControlState.Highlighted);
			SetStrechableButtonImage(button, bkgrndImage, UIControlState.Normal);

			button.SetTitleColor(UIColor.White, UIControlState.Normal);
			button.SetTitleColor(UIColor.LightGray, UIControlState.Highlighted);
			button.SetTitleColor(UIColor.White, UIControlState.Selected);
		}

		/// <summary>
		/// Passes a 1x1 image made by CreateImage from the colour to the UIImage overload.
		/// </summary>
		public static void SetDefaultButtonStyle(this UIButton button, UIColor bkgrndColor)
		{
            var img = new CGSize(1, 1).CreateImage(bkgrndColor.CGColor);
            SetDefaultButtonStyle(button, img);
		}

		public static void SetDefaultButtonStyle(this UIButton button, UIImage bkimage)
		{
            SetStrechableButtonImage(button, "blue_button_over.png", UIControlState.Highlighted);
			button.SetBackgroundImage(bkimage, UIControlState.Normal);

			button.SetTitleColor(UIColor.White, UIControlState.Normal);
			button.SetTitleColor(UIColor.LightGray, UIControlState.Highlighted);
			button.SetTitleColor(UIColor.White, UIControlState.Selected);
		}

		/// <summary>
		/// Only phones get the decimal pad; other idioms keep their current keyboard.
		/// </summary>
		public static void UseDecimalPadOnPhone(UITextField tf)
		{ 
			if (UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Phone) {				
				tf.KeyboardType = UIKeyboardType.DecimalPad;
			}
		}

		public static void SetupTextField (UITextField tf)
		{ 
			tf.BackgroundColor = UIColor.White;
			tf.Font = UIFont.SystemFontOfSize (16);
			tf.AdjustsFontSizeToFitWidth = true;	
		}

		public static void CreateCurveAndShadow(UIView view)
		{
			// Defaults are no corner radius, shadow radius 2, and an offset of 0.5 points down.
			CreateCurveAndShadow(view, 0.0f, 2.0f, 0.0f, 0.5f);
		}

		/// <summary>
		/// MasksToBounds is false, so the shadow is drawn outside the bounds. The shadow path is
		/// taken from the bounds at call time.
		/// </summary>
		public static void CreateCurveAndShadow(UIView view, float cornerRadius, float shadowRadius, float offsetX, float offsetY)
		{		
			view.Layer.CornerRadius = cornerRadius;
			view.Layer.ShadowRadius = shadowRadius;
			// The shadow colour is fixed; only the geometry can be configured.
			view.Layer.ShadowColor = UIColor.FromRGB(106, 125, 171).CGColor;
			view.Layer.ShadowOffset = new CGSize (offsetX, offsetY);
			view.Layer.ShadowOpacity = 1.0f;
			view.Layer.MasksToBounds = false;
			// Because the path is fixed to the current bounds, a later resize leaves the shadow at
			// the old size until this method runs again.
			view.Layer.ShadowPath = UIBezierPath.FromRect(view.Bounds).CGPath;
		}

		/// <summary>
		/// Created on the first read and shared by all callers after that.
		/// </summary>
		public static ViewPresenter ViewPresenter
		{
			get {
				if (_viewPresenter == null) {
					_viewPresenter =  new ViewPresenter();
				}
				return _viewPresenter;
			}
		}
		#endregion

		#region TextField input restictions

		/// <summary>
		/// A replacement that is null, empty or whitespace, which includes deletions, is always
		/// allowed. Otherwise every character must be in validChar. Only membership is checked, not
		/// order or count.
		/// </summary>
		public static void RestrictTextInputCharacters(UITextField textField, string validChar)
		{
		
			textField.ShouldChangeCharacters = (field, range, replacement) => {
				if (String.IsNullOrWhiteSpace(replacement))
					return true;

				foreach (var ch in replacement) {
					if (!validChar.Contains(ch))
						return false;
				}

				return true;
			};
		}

		/// <summary>
		/// Decimal allows digits, '.', ',' and '-'; PositiveDecimal drops '-'; Integer allows
		/// digits and '-'; PositiveInteger allows digits only. For example, under Integer, pasting
		/// 12.5 is refused because of the '.'.
		/// </summary>
		public static void RestrictTextInputCharacters(UITextField textField, NumberRestriction restriction)
		{
			string validchar = "0123456789.,";

			switch (restriction) {
			case NumberRestriction.Decimal:
				validchar = "-" + validchar;
				break;
		
			case NumberRestriction.Integer:			
				validchar = "-0123456789";
				break;

			case NumberRestriction.PositiveDecimal:
				break;

			case NumberRestriction.PositiveInteger:
				validchar = "0123456789";
				break;

			// None installs no filter and leaves any existing handler in place.
			case NumberRestriction.None:
			default:
				return;
			}

			textField.ShouldChangeCharacters = (field, range, replacement) => {
				if (String.IsNullOrWhiteSpace(replacement))
					return true;
			
				foreach (var ch in replacement) {
					if (!validchar.Contains(ch))
						return false;
				}

				return true;
			};
		}
		#endregion

		#region reusable image spin
		/// <summary>
		/// Rotates a view by m_angel degrees (30) in each 2-second step and chains steps while
		/// m_animating is set, so a full turn takes 12 steps, or 24 seconds.
		/// </summary>
		private class ImageSpinAnimator {
			UIView m_targetView;
			bool m_animating;
			int m_angel;

			public ImageSpinAnimator(UIView targetView) {
				m_targetView = targetView;
				m_animating = false;
				m_angel = 30;
			}

			/// <summary>
			/// Each step's completion starts the next step only if spinning is still on and the
			/// step ran to its end.
			/// </summary>
			void DoSpin(UIViewAnimationOptions options) {
				UIView.AnimateNotify (2, 0.0, options, delegate() {
					m_targetView.Transform = CGAffineTransform.Rotate (m_targetView.Transform, (nfloat)(m_angel * Math.PI / 180));
				},
					delegate(bool finished) {
						if (m_animating && finished) {
							DoSpin (options);
						}
					}
				);
			}

			/// <summary>
			/// A start while already spinning is ignored.
			/// </summary>
			public void StartSpin() {
				if (!m_animating) {
					m_animating = true;
					DoSpin(UIViewAnimationOptions.CurveEaseOut);
				};
			}
			/// <summary>
			/// Runs one more eased step from the current state; because m_animating is already
			/// false, that step's completion ends the chain.
			/// </summary>
			public void StopSpin() {
				if (m_animating) {
					m_animating = false;
					DoSpin(UIViewAnimationOptions.BeginFromCurrentState | UIViewAnimationOptions.CurveEaseIn);
				};
			}
		} 

		/// <summary>
		/// Creates the animator for a view once and reuses it after that.
		/// </summary>
		public static void StartSpinView(UIView targetView) {
			if (!m_spinAnimators.ContainsKey(targetView)) {
				m_spinAnimators.Add(targetView, new ImageSpinAnimator(targetView));
			}
			m_spinAnimators [targetView].StartSpin ();
		}

		/// <summary>
		/// A view that was never started is ignored.
		/// </summary>
		public static void StopSpinView(UIView targetView) {
			if (m_spinAnimators.ContainsKey (targetView)) {
				m_spinAnimators [targetView].StopSpin ();
			}
		}
		#endregion

		public static void FixLayoutIssueOnIOS7(UIViewController controller)
		{ 
			// From iOS 7 on, content no longer extends under the bars.
			if (UIDevice.CurrentDevice.CheckSystemVersion(7,0)) {
				controller.EdgesForExtendedLayout = UIRectEdge.None;
			}
		}

		public static void SetCellIndention(UITableViewCell cell, int indentLevel)
		{ 
			// Sets the indentation only when the cell responds to indentationLevel.
			if (cell.RespondsToSelector (new ObjCRuntime.Selector ("indentationLevel"))) {				
				cell.IndentationLevel = indentLevel;
			}
		}

		/// <summary>
		/// Does nothing if either view is null. actualView gets the placeholder's frame and is put
		/// into the placeholder's superview, which must exist. The placeholder is then sent to the
		/// back, behind actualView.
		/// </summary>
		public static void ReplacePlaceholder(UIView placeholder, UIView actualView)
		{ 
			if (actualView == null || placeholder == null)
				return;

			actualView.Frame = placeholder.Frame;
			var container = placeholder.Superview;
			container.InsertSubviewBelow(actualView, placeholder);
			container.SendSubviewToBack(placeholder);
		}
		/// <summary>
		/// Uses Constants.UI.ControlsSpace as the spacing.
		/// </summary>
		public static void FlowLayoutSubviewsVert(UIView view)
		{ 
			FlowLayoutSubviewsVert (view, Constants.UI.ControlsSpace);
		}

		/// <summary>
		/// Does nothing for a null view or one without subviews. A button container passes its own
		/// horizontal alignment for label text, and any other container uses left. Labels are
		/// wrapped and the view is resized.
		/// </summary>
		public static void FlowLayoutSubviewsVert(UIView view, float space)
		{
            if (view != null && view.Subviews.Length > 0)
            {
                var controlAlign = UIControlContentHorizontalAlignment.Left;
                if (view is UIButton)
                {
                    controlAlign = (view as UIButton).ContentHorizontalAlignment;
                }
                FlowLayoutSubviewsVert(view, view.Subviews, space, controlAlign, true, true);
            }
		}

		/// <summary>
		/// Returns early when no subviews are given or the container has none. The first pass sums
		/// the heights, wrapping and sizing labels first when labelWordWrap is set. With
		/// resizeView, the container's height becomes that sum plus space above and below. The
		/// second pass stacks the views from Y = space with no gap between them. Null entries are
		/// skipped.
		/// </summary>
		public static void FlowLayoutSubviewsVert(UIView view, UIView[] subViews, nfloat space, UIControlContentHorizontalAlignment alignment, bool labelWordWrap, bool resizeView)
		{
			// Content height starts at zero. Each subview's height is then added.
			if (subViews == null || subViews.Length == 0 || view.Subviews.Length == 0)
				return;
			//when this method is called, all existing views are treated needs re-layout.
			nfloat offset = 0;
			foreach (var sv in subViews)
			{
				if (sv is UILabel && labelWordWrap) 
				{
					var p = sv as UILabel;
					p.Lines = 0;
					p.LineBreakMode = UILineBreakMode.WordWrap;
					p.SizeToFit();
					p.TextAlignment = UIHelpers.TextAligment(alignment);
					offset += p.Frame.Size.Height;

				}
				else if (sv is UIView) 
				{
					offset += sv.Frame.Size.Height;
				}
			}

			if (resizeView)
			{
				var newFrame = view.Frame;
				newFrame.Height = offset + 2 * space;
				view.Frame = newFrame;
			}

			nfloat yOffset = space;
			foreach (var v in subViews)
			{
				var sv = v as UIView;
				if (sv != null)
				{
					var curFrame = sv.Frame;
					var totalWidth = view.Frame.Size.Width - space * 2;
					// Views whose centre lies left of totalWidth / 2 + space keep their centre;
					// others get X = totalWidth - centre - width / 2 + space.
					if (sv.Center.X < totalWidth / 2 + space)
					{
						curFrame.X = sv.Center.X - curFrame.Width / 2;
					}
					else
					{
						curFrame.X = totalWidth - sv.Center.X - curFrame.Width / 2 + space;
					}
					curFrame.Y = yOffset;
					sv.Frame = curFrame;
					yOffset = curFrame.Y + curFrame.Height;
				}
			}
		}


		/// <summary>
		/// Changes only direct subviews whose exact type is UILabel; subclasses are left alone.
		/// </summary>
		public static void MakeAlertViewTextLeftAlign(UIView alertView)
		{ 
			//Left-align the AlertView text (optional)
			var subviews = alertView.Subviews;

			foreach (var subview in subviews) 
			{
				if (subview.GetType() == typeof(UILabel)) 
				{
					var labelView = (UILabel) subview;
					labelView.TextAlignment = UITextAlignment.Left;
				}
			}
		}
	}
}
