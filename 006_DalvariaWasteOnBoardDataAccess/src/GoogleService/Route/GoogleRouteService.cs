using PolylineEncoder.Pcl.Net.Models;

namespace Dalvaria.WasteOnBoard.DataAccess.GoogleService.Route
{
	public class GoogleRouteService
	{
		#region Private Constants

		private const string LogSource = "Google Route Service";
		/// <summary>
		/// Keep in step with the same template in GoogleRouteApi; both build the directions request
		/// identically.
		/// </summary>
		private const string RouteUrl = "http://maps.googleapis.com/maps/api/directions/json?origin={0}&destination={1}&sensor=true";

		#endregion

	}
}
