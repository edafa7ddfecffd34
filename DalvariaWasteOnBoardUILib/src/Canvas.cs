using System;
using System.Linq;
using Dalvaria.WasteOnBoard.UILib.SideTab;

namespace Dalvaria.WasteOnBoard.UILib
{
	/// <summary>
	/// The screen's side tab canvas. A scrolled view passes its Tag, the Index of the tab it
	/// belongs to; the tab bar flips to that tab when another one is selected.
	/// </summary>
	public static class Canvas
	{
		public static SideTabViewController Tabs { get; set; }

		public static void FlipTabsIfNeeded (nint tag)
		{
			var tabs = Tabs;
			var item = tabs?.TabItems?.FirstOrDefault (t => t.Index == tag && t.Visible);
			if (item != null && item != tabs.SelectedItem)
				tabs.TrySwitchTabItem (item);
		}
	}
}
