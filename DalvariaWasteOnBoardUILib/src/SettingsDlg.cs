using UIKit;

namespace Dalvaria.WasteOnBoard.UILib
{
	public static class SettingsDlg
	{
		/// <summary>
		/// True on an iPad, where pickers show in popovers.
		/// </summary>
		public static bool IsRunningOnTablet
		{
			get { return UIDevice.CurrentDevice.UserInterfaceIdiom == UIUserInterfaceIdiom.Pad; }
		}
	}
}
