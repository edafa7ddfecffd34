using System;
using CoreLocation;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Location;

namespace WasteOnBoard.Helper
{
	/// <summary>
	/// The live GPS fix of the device's location provider, and the provider's last error.
	/// </summary>
	public class GpsHelper
	{
		public static GpsHelper Instance { get; } = new GpsHelper();

		LocationProvider _provider;
		LocationData _position;
		string _error;

		/// <summary>
		/// True while the provider is on and its last update was a fix, not an error.
		/// </summary>
		public bool IsLocationAvailable
		{
			get { Hook(); return _provider != null && _provider.Enabled && _position != null; }
		}

		public LocationData Position
		{
			get { Hook(); return _position; }
		}

		public string Error
		{
			get { Hook(); return _error; }
		}

		void Hook()
		{
			var provider = Device.LocationProvider;
			if (provider == _provider)
				return;
			if (_provider != null)
			{
				_provider.LocationUpdated -= OnLocationUpdated;
				_provider.ErrorOccured -= OnErrorOccured;
			}
			_provider = provider;
			_position = provider?.Location;
			if (provider != null)
			{
				provider.LocationUpdated += OnLocationUpdated;
				provider.ErrorOccured += OnErrorOccured;
			}
		}

		void OnLocationUpdated(object sender, LocationUpdatedEventAgrs e)
		{
			_position = e.NewLocation;
		}

		void OnErrorOccured(object sender, LocationProviderErrorEventAgrs e)
		{
			_position = null;
			_error = e.Error.Message;
		}
	}

	/// <summary>
	/// The last position the system's location service knows, however old.
	/// </summary>
	public class PositionProvider
	{
		readonly CLLocationManager _manager = new CLLocationManager();

		public CLLocation GetCurrentPosition()
		{
			return _manager.Location;
		}
	}

	public static class CLLocationExtensions
	{
		public static LocationData ToLocation(this CLLocation location)
		{
			return new LocationData(location.Coordinate.Latitude, location.Coordinate.Longitude)
			{
				Time = (DateTime)location.Timestamp,
				Speed = location.Speed,
				HorizontalAccuracy = location.HorizontalAccuracy,
				VerticalAccuracy = location.VerticalAccuracy
			};
		}
	}
}
