using System;
using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.Dorbeno;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model.Login;
using Dalvaria.WasteOnBoard.Util;
using Dalvaria.WasteOnBoard.Model.Location;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Central work class that represents the device from the driver view. 
	/// On this object we bind the StatusChanged event and synchronize all GUI elements
	/// Saving,Serializing of this object contains all the information for restarting next time.
	/// </summary>	
	[Serializable]
	public partial class Session : IDisposable
	{
		/// <summary>
		/// Sent when an app upgrade is available. A handler may set ShouldIgnore.
		/// </summary>
		public class AppUpgradeEventArgs : EventArgs
		{
			public AppUpgradeEventArgs(UpgradeInfo info)
			{
				Info = info;
			}

			public UpgradeInfo Info { get; private set; }

			public bool ShouldIgnore
			{
				get; set;
			}
		}

		/// <summary>
		/// Sent when more than one route matches. Only this assembly creates it.
		/// </summary>
		public class MultipleRouteFoundedEventArgs : EventArgs
		{
			internal MultipleRouteFoundedEventArgs(List<Route> routes)
			{
				Routes = routes;
			}

			public List<Route> Routes { get; private set; }

			/// <summary>
			/// The route the driver chose; null until a listener sets it.
			/// </summary>
			public Route SelectedRoute { get; set; }
		}
	}
}
