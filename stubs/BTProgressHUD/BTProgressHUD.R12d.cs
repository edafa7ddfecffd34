// Stand-in for BTProgressHUD (namespace BigTed): the image message and timed toast the job detail
// screen shows. Nothing is drawn: showing prints one line.
using System;

namespace BigTed
{
	public static partial class BTProgressHUD
	{
		public static void ShowImage(UIKit.UIImage image, string status, double timeoutMs) => Console.WriteLine("HUD image: {0}", status);

		public static void ShowToast(string status, bool centered, double timeoutMs) => Console.WriteLine("Toast: {0}", status);
	}
}

namespace BigTed
{
	public static partial class BTProgressHUD
	{
		public static void ShowSuccessWithStatus(string status) => Console.WriteLine("HUD success: {0}", status);

		public static void ShowErrorWithStatus(string status) => Console.WriteLine("HUD error: {0}", status);
	}
}
