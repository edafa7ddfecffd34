using System;
using System.IO;
using Foundation;
using UIKit;

namespace WasteOnBoard.DORBENO.SimpleViewControllers
{
	/// <summary>
	/// Shows a web page; with a local address the local file is shown when it exists, else the web
	/// address. Going back through the page history is allowed when a web address is given.
	/// </summary>
	public class UIWebViewController : UIViewController
	{
		readonly string _webAddress;
		readonly string _localAddress;

		public UIWebViewController(string webAddress, string localAddress = null)
		{
			_webAddress = webAddress;
			_localAddress = localAddress;
			AllowBack = !string.IsNullOrEmpty(webAddress);
		}

		public bool AllowBack { get; private set; }

		/// <summary>
		/// Where a screen opened from the page is shown.
		/// </summary>
		public Action<UIViewController> ChangeScreen { get; set; }

		public UIWebView WebView { get; private set; }

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			WebView = new UIWebView(View.Bounds);
			View.AddSubview(WebView);
			var url = !string.IsNullOrEmpty(_localAddress) && File.Exists(_localAddress) ? NSUrl.FromFilename(_localAddress) : new NSUrl(_webAddress);
			WebView.LoadRequest(new NSUrlRequest(url));
		}
	}
}
