using System;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.UILib
{
	public static class StringHelper
	{
		/// <summary>
		/// Height of the text wrapped at the given width in the given font.
		/// </summary>
		public static nfloat GetHeight (this string text, UIFont font, nfloat width)
		{
			var options = NSStringDrawingOptions.UsesFontLeading | NSStringDrawingOptions.UsesLineFragmentOrigin;
			return new NSString (text ?? "").GetBoundingRect (new CGSize (width, float.MaxValue), options, new UIStringAttributes { Font = font }, null).Size.Height;
		}

		/// <summary>
		/// Runs the action; an exception it throws is logged instead of passed on.
		/// </summary>
		public static void SafeInvoke (Action action)
		{
			try {
				action ();
			} catch (Exception ex) {
				Logger.Error (typeof (StringHelper).Name, ex);
			}
		}

		/// <summary>
		/// Hands the action to the invoker (e.g. InvokeOnMainThread); an exception is logged.
		/// </summary>
		public static void SafeInvoke (Action<Action> invoker, Action action)
		{
			SafeInvoke (() => invoker (action));
		}
	}
}
