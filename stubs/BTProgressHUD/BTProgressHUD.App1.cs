// Stand-in for BTProgressHUD (namespace BigTed): the progress overlay the app's job detail screens show while they
// work (002). Nothing is drawn: showing prints one line, and the overlay keeps whether it is visible.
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
}
