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
			OldLocation = oldLoc;
			NewLocation = newLoc;
		}

		public LocationData OldLocation { get; private set; }

		/// <summary>
		/// A listener may replace a poor fix with a better one before it is recorded.
		/// </summary>
		public LocationData NewLocation { get; set; }
	}

	/// <summary>
	/// Event for location provider exceptions.
	/// </summary>
	public class LocationProviderErrorEventAgrs : EventArgs
	{
		public LocationProviderErrorEventAgrs(Exception error)
		{
			Error = error;
		}

		public Exception Error { get; private set; }
	}
}
