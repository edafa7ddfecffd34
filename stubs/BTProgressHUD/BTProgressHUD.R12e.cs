// Stand-in for BTProgressHUD (namespace BigTed): the toast with a mask the add-job form shows.
// Nothing is drawn: showing prints one line.
using System;

namespace BigTed
{
	public static partial class BTProgressHUD
	{
		public static void ShowToast(string status, ProgressHUD.MaskType maskType, bool centered, double timeoutMs) => Console.WriteLine("Toast: {0}", status);
	}
}
