using System;

namespace Dalvaria.WasteOnBoard.Model.Features
{
	/// <summary>
	/// Disposable, so callers should dispose the session when they are done with it.
	/// </summary>
	public interface ILicenseSession : IDisposable
	{
		string DeviceId { get; set; }
		/// <summary>
		/// Runs a license check on demand.
		/// </summary>
		void ForceCheck();

		/// <summary>
		/// Raised when the licence server refuses or cannot be reached.
		/// </summary>
		event EventHandler<LicenseVerificationFailedEventArgs> LicenseVerificationFailed;

		/// <summary>
		/// The screen that shows this session's licence responses.
		/// </summary>
		object Receiver { get; set; }
	}
}
