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

			public string DeviceId { get; set; }

			public object Receiver { get; set; }

			#endregion

			#region Events

			public event EventHandler<LicenseVerificationFailedEventArgs> LicenseVerificationFailed;

			#endregion

			#region Constructors and Destructors

			public Session(String deviceId, String systemId, String applicationVersion, Action<LicenseVerificationFailedEventArgs> onResponce)
			{
			}

			#endregion

			#region ILicenseSession Members

			private void OnLicenseVerificationFailed(LicenseVerificationFailedEventArgs e)
			{
			}

			private void ThreadProc()
			{
			}

			public void ForceCheck()
			{
			}

			#endregion

			#region IDisposable Members

			public void Dispose()
			{
			}

			#endregion
		}

		#endregion
	}
}
