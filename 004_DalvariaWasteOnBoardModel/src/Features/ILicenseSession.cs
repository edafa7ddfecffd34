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
	}
}
