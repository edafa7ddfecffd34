using System;



namespace Dalvaria.WasteOnBoard.Model.Location
{
	/// <summary>
	/// Carries both the previous and the new location.
	/// </summary>
	public class LocationUpdatedEventAgrs : EventArgs
	{
		public LocationUpdatedEventAgrs(LocationData oldLoc, LocationData newLoc)
		{
		}
	}

	/// <summary>
	/// Event for location provider exceptions.
	/// </summary>
	public class LocationProviderErrorEventAgrs : EventArgs
	{
		public LocationProviderErrorEventAgrs(Exception error)
		{
		}
	}
}
