// Stand-in for BTProgressHUD (namespace BigTed): the progress overlay the DORBENO screens show and dismiss. Nothing is
// drawn; showing prints one line and the overlay stays visible until dismissed.
using System;

namespace BigTed
{
	public static partial class BTProgressHUD
	{
		public static bool IsVisible { get; private set; }

		public static void Show(string status = null)
		{
			IsVisible = true;
			Console.WriteLine($"[BTProgressHUD] {status}");
		}

		public static void Dismiss() => IsVisible = false;
	}
}
