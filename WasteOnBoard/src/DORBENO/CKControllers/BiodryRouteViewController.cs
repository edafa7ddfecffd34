using WasteOnBoard.GpsTrack;

namespace WasteOnBoard.DORBENO.CKControllers
{
	/// <summary>
	/// Route view of a driving activity: the GPS tracks of the app's session. Setting IsRoute to
	/// true refreshes it for the route driven now.
	/// </summary>
	public class BiodryRouteViewController : TrackListViewController
	{
		bool _isRoute;

		public BiodryRouteViewController(bool isRoute) : base(AppDelegateCommon.SharedInstance.Session)
		{
			_isRoute = isRoute;
		}

		public bool IsRoute
		{
			get { return _isRoute; }
			set
			{
				_isRoute = value;
				if (value)
					UpdateList();
			}
		}
	}
}
