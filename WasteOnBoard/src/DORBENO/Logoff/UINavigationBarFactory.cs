using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.DORBENO.Logoff
{
	/// <summary>
	/// Styles the navigation bar of the DORBENO screens for the session's truck.
	/// </summary>
	public class UINavigationBarFactory
	{
		private readonly Session _session;

		public UINavigationBarFactory(Session session)
		{
			_session = session;
		}

		/// <summary>
		/// The black bar of the DORBENO navigation, titled with the session's truck.
		/// </summary>
		public void SetNavigationBarBackStyle(UINavigationBar navigationBar)
		{
			navigationBar.BarStyle = UIBarStyle.Black;
			if (navigationBar.TopItem != null)
				navigationBar.TopItem.Title = _session.TruckNr;
		}
	}
}
