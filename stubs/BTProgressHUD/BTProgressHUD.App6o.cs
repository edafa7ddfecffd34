// Stand-in for BTProgressHUD (namespace BigTed): the short message (toast) the map screen shows.
// Nothing is drawn: showing prints one line.
using System;

namespace BigTed
{
	public static partial class BTProgressHUD
	{
		public static void ShowToast(string status) => Console.WriteLine("Toast: {0}", status);
	}
}
