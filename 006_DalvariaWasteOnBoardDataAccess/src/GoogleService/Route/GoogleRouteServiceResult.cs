using System.Collections.Generic;
using System.Diagnostics;

using Newtonsoft.Json;

using PolylineEncoder.Pcl.Net.Models;

using Dalvaria.WasteOnBoard.Model.Service.Google;

namespace Dalvaria.WasteOnBoard.DataAccess.GoogleService.Route
{
	/// <summary>
	/// Holds the outcome of one directions lookup: the parsed routes, the endpoints asked for, and
	/// an error text when the lookup failed.
	/// </summary>
	public class GoogleRouteServiceResult
	{
		#region Private Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<GoogleRoute> _googleRoutes;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IGeoCoordinate _startCoordinate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IGeoCoordinate _endCoordinate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _error;

		#endregion

		#region Public Properties

		/// <summary>
		/// Returns the backing list as is, so callers share it with this result and may see null
		/// before parsing.
		/// </summary>
		public List<GoogleRoute> Routes
		{
			get
			{
				return _googleRoutes;
			}
		}

		public IGeoCoordinate StartCoordinate
		{
			set
			{
			}
		}

		public IGeoCoordinate EndCoordinate
		{
			set
			{
			}
		}

		public string Error
		{
			set
			{
			}
		}

		#endregion

		#region Contructor

		public GoogleRouteServiceResult()
		{
		}

		/// <summary>
		/// Takes the raw response text of the directions service.
		/// </summary>
		public GoogleRouteServiceResult(string result)
		{
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Parses the directions service JSON into Routes.
		/// </summary>
		public void ParseGoogleRoutes(string request)
		{
		}

		#endregion
	}
}
