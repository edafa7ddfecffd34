using System;
using System.Collections.ObjectModel;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.GpsTrack;
using Dalvaria.WasteOnBoard.Model.Gully;
using Dalvaria.WasteOnBoard.Model.Dorbeno;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Model.Questionnaire;
using Dalvaria.WasteOnBoard.Model.Regular;
using Dalvaria.WasteOnBoard.Model.Residential;
using Dalvaria.WasteOnBoard.Util;
using Dalvaria.WasteOnBoard.Util.BarcodeScanner;
using Dalvaria.WasteOnBoard.Util.ArmLift;
using Dalvaria.WasteOnBoard.Util.Periphery;
using Dalvaria.WasteOnBoard.Util.SerialPort;
using Dalvaria.WasteOnBoard.Util.WeighingDevice;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Static device-wide state shared by the whole app: configuration, paths, GPS tracking, scale,
	/// scanner and arm-lift sensor.
	/// </summary>
	public static class Device
	{
		/// <summary>
		/// Empty string is the default GPS trail activity; RouteGpsTrailActivity marks trails
		/// recorded during a route.
		/// </summary>
		public const string DefaultGpsTrailActivity = "";
		public const string RouteGpsTrailActivity = "RouteActivity";
		/// <summary>
		/// Tolerance of 0.00001 for comparing double values.
		/// </summary>
		private const double Epsilon = 1e-05;
		public static string DeviceModel;
		public static string ImgTag;
		public static ApplicationType ApplicationType;
		public static SessionType SessionType;
		public static string ApplicationName;
		public static Platform Platform;
		public static string BugEmailRecipient;
		public static Currency Currency;
		public static string OsVersion;
		public static string ImageTagName;
		public static bool GpsTrackingEnabled;
		public static string TestFlightAppToken;
		private static string _currentLanguage;
		private static string _dataPath;
		private static LocationProvider _locationProvider;
		private static TrackManager _gpsTrackManager;
		private static TrackRecorder _gpsRecorder;
		private static Track _currentGpsTrack;
		private static Scale _scaleDevice;
		/// <summary>
		/// Reset flags let the scale and scanner be rebuilt on next use instead of at once.
		/// </summary>
		private static bool _shouldResetScaleDevice;
		private static IExternalScanner _scanner;
		private static bool _shouldResetScanner;
		private static ArmLiftSensor _armLiftSensor;

		static Device()
		{
		}

		/// <summary>
		/// The app's configuration: the defaults until one is loaded.
		/// </summary>
		public static Configuration Configuration
		{
			get;
			set;
		} = new Configuration();

		public static string GpsRecorderActivity
		{
			set
			{
				if (_gpsRecorder != null)
					_gpsRecorder.RecordActivity(value);
			}
		}

		public static string CurrentLanguage
		{
			get
			{
				return _currentLanguage;
			}
		}

		/// <summary>
		/// Features are keyed by Feature, so one IFeature is stored for each Feature value. The app
		/// puts in the features its configuration turns on.
		/// </summary>
		public static KeyedCollection<Feature, IFeature> Features
		{
			get;
		} = new DeviceFeatureCollection();

		public static bool IsBeta
		{
			get;
			set;
		}

		public static int BetaNumber
		{
			get;
			set;
		}

		public static string ApplicationIdentifier
		{
			get;
		}

		public static string LoginInfoPath
		{
			get;
			set;
		}

		public static string AppVersion
		{
			get;
			set;
		}

		public static ServerType ServerType
		{
			get;
			set;
		}

		public static string ReleaseNoteLocation
		{
			get;
		}

		/// <summary>
		/// Directory paths are set only inside the assembly, so other code reads them but cannot
		/// move them.
		/// </summary>
		public static string TmpDir
		{
			get;
			internal set;
		}

		public static string InstructionDir
		{
			get;
			internal set;
		}

		public static string ReleaseNotesDir
		{
			get;
			internal set;
		}

		public static string PreDrivenRoutesDir
		{
			get;
			internal set;
		}

		/// <summary>
		/// The app's data folder; the GPS tracks are kept in its GpsTrack folder. The device's temporary
		/// folder is set with it.
		/// </summary>
		public static string DataPath
		{
			set
			{
				_dataPath = value;
				TmpDir = System.IO.Path.GetTempPath();
				_gpsTrackManager = new TrackManager(System.IO.Path.Combine(value, "GpsTrack"));
				_gpsRecorder = null;
				InitGpsTrackRecorder();
			}
		}

		public static LocationProvider LocationProvider
		{
			get
			{
				return _locationProvider;
			}
			set
			{
				_locationProvider = value;
				InitGpsTrackRecorder();
			}
		}

		/// <summary>
		/// Works out session mileage from the recorded GPS track: the length of the session's
		/// track, in kilometres (0 without one).
		/// </summary>
		public static void CalculateMileageFromTrack(Session session)
		{
			var track = _gpsRecorder == null ? null : _gpsRecorder.Track;
			double metres = 0;
			if (track != null && track.Info.SessionKey == session.Key)
			{
				for (int i = 1; i < track.Points.Count; i++)
					metres += GpsUtil.DistanceBetweenPoints(track.Points[i - 1].Location, track.Points[i].Location);
			}
			session.Mileage = metres / 1000.0;
		}

		public static TrackManager GpsTrackManager
		{
			get
			{
				return _gpsTrackManager;
			}
		}

		public static TrackRecorder GpsRecorder
		{
			get
			{
				return _gpsRecorder;
			}
		}

		/// <summary>
		/// The recorder is made once there are both a location provider and a place for the
		/// tracks; a later provider (a track played back) leaves it recording from the first.
		/// </summary>
		private static void InitGpsTrackRecorder()
		{
			if (_gpsRecorder == null && _locationProvider != null && _gpsTrackManager != null)
				_gpsRecorder = new TrackRecorder(_locationProvider, _gpsTrackManager);
		}

		private static EventHandler _currentGpsTrackChanged;

		/// <summary>
		/// Raised when CurrentGpsTrack changes, so listeners can follow the active track.
		/// </summary>
		public static event EventHandler CurrentGpsTrackChanged
		{
			add
			{
				_currentGpsTrackChanged += value;
			}
			remove
			{
				_currentGpsTrackChanged -= value;
			}
		}

		public static Track CurrentGpsTrack
		{
			get
			{
				return _currentGpsTrack;
			}
			set
			{
				if (_currentGpsTrack != value)
				{
					_currentGpsTrack = value;
					_currentGpsTrackChanged?.Invoke(null, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// ScaleDevice, ExternalScanner and ArmLiftSensor return the stored instance, which may be
		/// null before it is set.
		/// </summary>
		public static Scale ScaleDevice
		{
			get
			{
				if (_scaleDevice == null || _shouldResetScaleDevice)
				{
					_shouldResetScaleDevice = false;
					_scaleDevice?.Dispose();
					_scaleDevice = CreateScale(ConfigManager.Instance.Configs.Scale);
				}
				return _scaleDevice;
			}
		}

		public static void ResetScaleDevice()
		{
			_shouldResetScaleDevice = true;
		}

		public static IExternalScanner ExternalScanner
		{
			get
			{
				if (_scanner == null || _shouldResetScanner)
				{
					_shouldResetScanner = false;
					_scanner?.Dispose();
					_scanner = CreateScanner(ConfigManager.Instance.Configs.Scanner);
				}
				return _scanner;
			}
		}

		public static void ResetScanner()
		{
			_shouldResetScanner = true;
		}

		public static ArmLiftSensor ArmLiftSensor
		{
			get
			{
				return _armLiftSensor ?? (_armLiftSensor = CreateArmLiftSensor(ConfigManager.Instance.Configs.ArmLiftSensor));
			}
		}

		/// <summary>
		/// The configured scale over its connection, connecting; null when none is enabled.
		/// </summary>
		private static Scale CreateScale(ScaleSetting setting)
		{
			if (setting == null || !setting.Enabled || setting.SerialConnection == null)
				return null;
			DataProvider provider = CreateDataProvider(setting.SerialConnection);
			Scale scale;
			switch (setting.ScaleType)
			{
				case ScaleType.LoadRite920:
					scale = new LoadRiteLR920Scale(provider);
					break;
				case ScaleType.DigiSensMetiron:
					scale = new DigiSensMetironScale(provider);
					break;
				case ScaleType.Elphinstone:
					scale = new ElphinestoneScale(provider);
					break;
				default:
					scale = new VwsM350SScale(provider);
					break;
			}
			provider.Connect();
			return scale;
		}

		private static IExternalScanner CreateScanner(ScannerType type)
		{
			switch (type)
			{
				case ScannerType.SocketMobileBarCode:
					return SocketMobileScanner.GetInstance();
				case ScannerType.GrabbaRFID:
					return new GrabbaScanner();
				case ScannerType.CameraZBar:
					return new CameraZBarScanner();
				default:
					return null;
			}
		}

		/// <summary>
		/// The configured switch or GenV sensor over its connection, connecting; null when none is
		/// enabled or the type has no sensor class.
		/// </summary>
		private static ArmLiftSensor CreateArmLiftSensor(ArmLiftSensorSetting setting)
		{
			if (setting == null || !setting.Enabled || setting.SerialConnection == null)
				return null;
			if (setting.SensorType != ArmLiftSensorType.Switch && setting.SensorType != ArmLiftSensorType.GenV)
			{
				Logger.Warn("Device", "No arm lift sensor of type " + setting.SensorType);
				return null;
			}
			DataProvider provider = CreateDataProvider(setting.SerialConnection);
			ArmLiftSensor sensor = setting.SensorType == ArmLiftSensorType.Switch
				? new ArmLiftSensorSwitch(provider, true) { Pin = setting.Pin }
				: (ArmLiftSensor)new ArmLiftSensorGenv(provider, true);
			sensor.WasteType = setting.WasteType;
			provider.Connect();
			return sensor;
		}

		/// <summary>
		/// The serial cable, or TCP to the WiFi adapter's host and port; a lost connection is
		/// connected again after the scale interval of the settings.
		/// </summary>
		private static DataProvider CreateDataProvider(SerialConnectionSetting connection)
		{
			DataProvider provider = connection.ConnectionType == SerialConnectionTypes.USR_WIFI232_6XX
				? (DataProvider)new TcpDataProvider(connection.WiFiAdapterHostName, connection.WiFiAdapterHostPort)
				: new SerialPortDataProvider(connection.PortName, connection.BaudRate);
			provider.AutoReconnect = true;
			provider.AutoReconnectInterval = CommonUtilSettings.Default.ScaleRelatedTimeInterval / 1000;
			return provider;
		}
	}
}
