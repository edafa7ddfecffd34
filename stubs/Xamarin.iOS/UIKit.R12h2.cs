// Stand-in for Xamarin.iOS UIKit: the navigation bar's bar style, the navigation item's title view, a
// label's enabled state and a web view's page history. Nothing is drawn or loaded; values are kept.
using System.Collections.Generic;
using Foundation;
namespace UIKit
{
	public enum UIBarStyle
	{
		Default,
		Black,
		BlackTranslucent = 2
	}

	public partial class UINavigationBar
	{
		public UIBarStyle BarStyle { get; set; }
	}

	public partial class UINavigationItem
	{
		public UIView TitleView { get; set; }
	}

	public partial class UIWebView
	{
		readonly Stack<NSUrlRequest> history = new Stack<NSUrlRequest>();

		/// <summary>True once a page was asked for after another one.</summary>
		public bool CanGoBack => history.Count > 0;

		public void GoBack()
		{
			if (history.Count > 0)
				Request = history.Pop();
		}
	}
}
