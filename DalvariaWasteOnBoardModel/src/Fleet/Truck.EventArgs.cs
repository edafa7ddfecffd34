/*
 * Nested in Truck: event data for the end of a GPS trail load.
 */
using System;
using Dalvaria.WasteOnBoard.Model.GpsTrack;

namespace Dalvaria.WasteOnBoard.Model.Fleet
{
	public partial class Truck : IPropertyNotifier
	{
		public class GpsTrailLoadEndedEventArgs : EventArgs
		{
  			public GpsTrailLoadEndedEventArgs(LoadGpsTrailWorkArgument args, string error, Track gpsTrail)
  			{
  			}
		}
	}
}
