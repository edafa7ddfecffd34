// Stand-in for BTProgressHUD (namespace BigTed): the progress overlay, toasts, image messages and option forms the
// screens show. Nothing is drawn: showing prints one line, and the overlay keeps whether it is visible.
using System;

namespace BigTed
{
	public partial class ProgressHUD
	{
		public enum MaskType { None = 1, Clear, Black, Gradient }
	}

	public static partial class BTProgressHUD
	{
		public static bool IsVisible { get; private set; }

		public static void Show(string status = null, float progress = -1, ProgressHUD.MaskType maskType = ProgressHUD.MaskType.None)
		{
			IsVisible = true;
			Console.WriteLine("Progress: {0}", status);
		}

		public static void Dismiss() => IsVisible = false;
	}

	public static partial class BTProgressHUD
	{
		public static void ShowToast(string status) => Console.WriteLine("Toast: {0}", status);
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

	public static partial class BTProgressHUD
	{
		public static void ShowImage(UIKit.UIImage image, string status, double timeoutMs) => Console.WriteLine("HUD image: {0}", status);

		public static void ShowToast(string status, bool centered, double timeoutMs) => Console.WriteLine("Toast: {0}", status);
	}

	public static partial class BTProgressHUD
	{
		public static void ShowSuccessWithStatus(string status) => Console.WriteLine("HUD success: {0}", status);

		public static void ShowErrorWithStatus(string status) => Console.WriteLine("HUD error: {0}", status);
	}

	public static partial class BTProgressHUD
	{
		public static void ShowToast(string status, ProgressHUD.MaskType maskType, bool centered, double timeoutMs) => Console.WriteLine("Toast: {0}", status);
	}

	public class ProgressHUDOptions
	{
		public ProgressHUD.MaskType MaskType { get; set; } = ProgressHUD.MaskType.None;
	}
}
