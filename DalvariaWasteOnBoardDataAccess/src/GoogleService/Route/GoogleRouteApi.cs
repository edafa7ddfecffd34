/*
 * Holds a log source label and a Directions JSON URL template whose {0} and {1} take the origin
 * and destination.
 */
using PolylineEncoder.Pcl.Net.Models;

using Dalvaria.WasteOnBoard.Model.Service.Google;

namespace Dalvaria.WasteOnBoard.DataAccess.GoogleService.Route
{
	public class GoogleRouteApi
	{
		#region Private Constants

		private const string LogSource = "Google Route Service";
		private const string RouteUrl = "http://maps.googleapis.com/maps/api/directions/json?origin={0}&destination={1}&sensor=true";

		#endregion
	}
}
