/*
 * Replaces the placeholder, label text or normal-state button title of each given view with its
 * translation from the UIStrings table. Subviews of those views are not visited.
 */
using System.Reflection;
using CoreGraphics;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib
{
	static class TextLocalizer
	{

		static readonly Assembly _assembly = Assembly.GetAssembly(typeof(TextLocalizer));

		public static void TranslateView(UIViewController viewController, params UIView[] subViews)
		{
			// The controller is only checked for null; the views passed with it are what get
			// translated.
			if (viewController == null || subViews == null)
				return;

			foreach (UIView view in subViews)
			{
				TranslateView(view);
			}
		}

		public static void TranslateView(UIView view)
		{
			if (view == null)
				return;

			// The three checks are independent, so a view matching more than one type would be
			// translated once for each.
			if (view is UITextField)
			{
				UITextField textField = (UITextField)view;
				textField.Placeholder = textField.Placeholder.Localize(LocTableNames.UIStrings);
			};
			if (view is UILabel)
			{
				UILabel label = (UILabel)view;

				label.Text = label.Text.Localize(LocTableNames.UIStrings);
			};
			if (view is UIButton)
			{
				UIButton button = (UIButton)view;

				button.SetTitle(button.Title(UIControlState.Normal).Localize(LocTableNames.UIStrings), UIControlState.Normal);
			};
		}
	}
}
