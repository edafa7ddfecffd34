using System.IO;
using Foundation;
using Dalvaria.WasteOnBoard.UILib;

namespace WasteOnBoard.BinSerialTracking
{
	/// <summary>
	/// The sound that confirms a scanned code, played from the app bundle.
	/// </summary>
	public class PlayBeepSound
	{
		public const string ScanSoundFile = "beep.wav";

		public void PlayScanSound()
		{
			AudioPlaybackManager.SharedInstance.Play(NSUrl.FromFilename(Path.Combine(NSBundle.MainBundle.BundlePath, ScanSoundFile)));
		}
	}
}
