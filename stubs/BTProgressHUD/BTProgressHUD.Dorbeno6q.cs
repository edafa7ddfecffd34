// Stand-in for BTProgressHUD (namespace BigTed): the toast, success and option forms the DORBENO
// break screen shows (002). Nothing is drawn: showing prints one line.
using System;

namespace BigTed
{
	public class ProgressHUDOptions
	{
		public ProgressHUD.MaskType MaskType { get; set; } = ProgressHUD.MaskType.None;
	}

	public static partial class BTProgressHUD
	{
		public static void Show(string status, ProgressHUDOptions options) => Show(status, -1, options.MaskType);

		/// <summary>A short message that goes by itself: shown and not left visible.</summary>
		public static void ShowToast(string status, ProgressHUDOptions options) => Console.WriteLine("Toast: {0}", status);

		public static void ShowSuccessWithStatus(string status, double timeoutSeconds)
		{
			Console.WriteLine("Success: {0}", status);
			Dismiss();
		}
	}
}
