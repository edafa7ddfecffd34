using System;
using System.Threading;
using Dalvaria.WasteOnBoard.DataAccess.BravoZaLicenseManagement;
using Dalvaria.WasteOnBoard.Model.Features;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.LicenseManagement
{
	public class LicenseManagerFeature : Model.Features.LicenseManagerFeature
	{
		public const string SuccessFully = "Success";
		public const string NoResponce = "No Connection";
		private const String LicenseServerUrl = "https://admin.licensing.example/Portal/Service/LicenseManagement/V1";
		private const string LogSource = "LicenseManagerFeature";
		/// <summary>
		/// Lower bound, in seconds, on the interval between license checks.
		/// </summary>
		private const int MinimumIntervalSeconds = 300;

		/// <summary>
		/// The licence server: the setting WOB_LICENSE_URL (environment), else the licensing portal.
		/// </summary>
		public string ServerUrl { get; set; } = Environment.GetEnvironmentVariable("WOB_LICENSE_URL") ?? LicenseServerUrl;

		public override ILicenseSession CreateSession(string deviceId, string systemId, string applicationVersion, Action<LicenseVerificationFailedEventArgs> onResponse)
		{
			return new Session(deviceId, systemId, applicationVersion, onResponse) { ServerUrl = ServerUrl };
		}

		#region Session Class

		/// <summary>
		/// Runs license checks on its own thread, woken through the AutoResetEvent, and reports
		/// failures through the event and callback.
		/// </summary>
		private sealed class Session : ILicenseSession, IDisposable
		{
			#region Fields

			private readonly String _applicationVersion;

			private readonly Action<LicenseVerificationFailedEventArgs> _onResponse;
			private readonly String _systemId;
			/// <summary>
			/// Signalled to wake the worker thread before its next scheduled check.
			/// </summary>
			private AutoResetEvent _event;
			/// <summary>
			/// Set to make the worker thread exit its loop.
			/// </summary>
			private bool _shutdown;
			private Thread _thread;
			private bool _disposed;
			/// <summary>
			/// The context of the thread that made the session (the app's main thread): the refusals
			/// are told there.
			/// </summary>
			private readonly SynchronizationContext _context;

			public string DeviceId { get; set; }

			public object Receiver { get; set; }

			#endregion

			#region Events

			public event EventHandler<LicenseVerificationFailedEventArgs> LicenseVerificationFailed;

			#endregion

			#region Constructors and Destructors

			public Session(String deviceId, String systemId, String applicationVersion, Action<LicenseVerificationFailedEventArgs> onResponce)
			{
				DeviceId = deviceId;
				_systemId = systemId;
				_applicationVersion = applicationVersion;
				_onResponse = onResponce;
				_event = new AutoResetEvent(false);
				_context = SynchronizationContext.Current;
				_thread = new Thread(ThreadProc) { IsBackground = true, Name = LogSource };
				_thread.Start();
			}

			#endregion

			#region ILicenseSession Members

			/// <summary>
			/// The licence server the checks ask.
			/// </summary>
			public string ServerUrl { get; set; }

			/// <summary>
			/// Each answer goes to onResponse (null: the licence holds); a refusal is raised as
			/// LicenseVerificationFailed too.
			/// </summary>
			private void OnLicenseVerificationFailed(LicenseVerificationFailedEventArgs e)
			{
				// The app takes the answer first; the screen then shows what the app made of it.
				SendOrPostCallback tell = state =>
				{
					_onResponse?.Invoke(e);
					if (e != null)
						LicenseVerificationFailed?.Invoke(this, e);
				};
				if (_context == null)
					tell(null);
				else
					_context.Post(tell, null);
			}

			/// <summary>
			/// Checks when woken, and again when the lease (at least MinimumIntervalSeconds) runs out.
			/// Only an answer that says Success passes; any other answer, or none, is a refusal.
			/// </summary>
			private void ThreadProc()
			{
				var interval = MinimumIntervalSeconds;
				while (true)
				{
					_event.WaitOne(TimeSpan.FromSeconds(interval));
					if (_shutdown)
						return;
					string refusal;
					ServiceResult result = null;
					try
					{
						using (var service = new Service(ServerUrl))
							result = service.VerifyLicense(DeviceId, _systemId, Model.Device.ApplicationType.ToString(), _applicationVersion, null);
						refusal = result != null && result.TypeSpecified && result.Type == ServiceResultType.Success
							? null
							: (result != null && result.TypeSpecified ? result.Type : ServiceResultType.UnknownError).ToString();
					}
					catch (Exception ex)
					{
						Util.Logger.Error(LogSource, ex);
						refusal = NoResponce;
					}
					Util.Logger.Info(LogSource, "Licence of {0}: {1}", DeviceId, refusal ?? SuccessFully);
					OnLicenseVerificationFailed(refusal == null ? null : new LicenseVerificationFailedEventArgs(refusal));
					interval = Math.Max(MinimumIntervalSeconds, result != null && result.LeaseLifetimeSeconds.HasValue ? result.LeaseLifetimeSeconds.Value : 0);
				}
			}

			public void ForceCheck()
			{
				_event.Set();
			}

			#endregion

			#region IDisposable Members

			public void Dispose()
			{
				if (_disposed)
					return;
				_disposed = true;
				_shutdown = true;
				_event.Set();
			}

			#endregion
		}

		#endregion
	}
}
