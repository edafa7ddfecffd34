/*
 * Static TranslateView entry points for UIKit: one takes a view controller plus any number of
 * subviews, the other a single view.
 */
using UIKit;
using System.Reflection;

namespace Dalvaria.WasteOnBoard.DataAccess
{
	internal static class TextLocalizer
	{
		#region variable

		private static readonly Assembly _assembly = null;

		public static void TranslateView(UIViewController viewController, params UIView[] subViews)
		{
		}

		public static void TranslateView(UIView view)
		{
		}

		#endregion variable
	}
}
