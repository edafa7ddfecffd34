// Stand-in for Xamarin.iOS: AVFoundation's audio session and audio player. Nothing is played: a player plays nothing unless fed.
using System;
using System.IO;
using Foundation;

namespace AVFoundation
{
	/// <summary>The app's audio session: keeps its category and active state.</summary>
	public partial class AVAudioSession : NSObject
	{
		static readonly AVAudioSession shared = new AVAudioSession();
		public static AVAudioSession SharedInstance() => shared;
		public string Category { get; private set; }
		public bool Active { get; private set; }
		public NSError SetCategory(string category) { Category = category; return null; }
		public NSError SetActive(bool active) { Active = active; return null; }
	}

	public partial class AVAudioSession
	{
		public const string CategoryPlayback = "AVAudioSessionCategoryPlayback";
		public event EventHandler BeginInterruption;
		public event EventHandler EndInterruption;

	}

	public partial class AVStatusEventArgs : EventArgs
	{
		public AVStatusEventArgs(bool status) { Status = status; }
		public bool Status { get; }
	}

	/// <summary>A player of a local sound file: it loads when the file exists; nothing is heard.</summary>
	public partial class AVAudioPlayer : NSObject
	{
		AVAudioPlayer(NSUrl url) { Url = url; }

		public static AVAudioPlayer FromUrl(NSUrl url, out NSError error)
		{
			if (url != null && url.IsFileUrl && File.Exists(url.Path)) { error = null; return new AVAudioPlayer(url); }
			error = new NSError(new NSString("NSOSStatusErrorDomain"), 2003334207);
			return null;
		}

		public NSUrl Url { get; }
		public bool Playing { get; private set; }
		public double CurrentTime { get; set; }
		public double DeviceCurrentTime => Environment.TickCount / 1000.0;

		public bool PrepareToPlay() => true;
		public bool Play() => Playing = true;
		public bool PlayAtTime(double time) => Playing = true;
		public void Stop() => Playing = false;

		public event EventHandler<AVStatusEventArgs> FinishedPlaying;
		public event EventHandler BeginInterruption;
		public event EventHandler EndInterruption;

	}
}
