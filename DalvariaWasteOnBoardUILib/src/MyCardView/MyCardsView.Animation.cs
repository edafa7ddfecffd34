using CoreAnimation;
using CoreGraphics;
using Foundation;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
	public partial class MyCardsView
	{
		private static void RemoveAllAnimationForView(UIView view)
		{
			view.Layer.RemoveAllAnimations();
		}

		/// <summary>
		/// Shakes the view sideways twice, 5 points each way, to show the cards were reloaded.
		/// </summary>
		private static void ShakeAnimating(UIView view)
		{
			var shake = CABasicAnimation.FromKeyPath("position");
			shake.Duration = 0.05;
			shake.RepeatCount = 2;
			shake.AutoReverses = true;
			shake.From = NSValue.FromCGPoint(new CGPoint(view.Center.X - 5, view.Center.Y));
			shake.To = NSValue.FromCGPoint(new CGPoint(view.Center.X + 5, view.Center.Y));
			view.Layer.AddAnimation(shake, "shake");
		}
	}
}
