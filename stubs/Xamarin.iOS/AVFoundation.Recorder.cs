// Stand-in for Xamarin.iOS: AVFoundation's audio recorder. The device has no microphone here: a recorder records what it is
// fed (the console's `record FILE` hands it a sound file as the recording, and the recording ends).
using System;
using System.IO;
using Foundation;

namespace AVFoundation
{
	/// <summary>The settings a recording is made with (format, rate, channels); kept, not used.</summary>
	public partial class AudioSettings
	{
		public AudioToolbox.AudioFormatType? Format { get; set; }
	}

	/// <summary>A recorder into a local file: recording, it waits to be fed; fed, the file holds the recording and it stops.</summary>
	public partial class AVAudioRecorder : NSObject
	{
		AVAudioRecorder(NSUrl url, AudioSettings settings) { Url = url; Settings = settings; }

		/// <summary>The recorder that records now, which the console's `record` feeds.</summary>
		public static AVAudioRecorder Recording { get; private set; }

		public static AVAudioRecorder Create(NSUrl url, AudioSettings settings, out NSError error)
		{
			error = null;
			return new AVAudioRecorder(url, settings);
		}

		public NSUrl Url { get; }
		public AudioSettings Settings { get; }
		public bool IsRecording => Recording == this;

		public event EventHandler<AVStatusEventArgs> FinishedRecording;


		public bool Record()
		{
			Recording = this;
			return true;
		}

		/// <summary>Ends the recording: FinishedRecording tells whether a recording was made (its file exists).</summary>
		public void Stop()
		{
			if (Recording != this)
				return;
			Recording = null;
			FinishedRecording?.Invoke(this, new AVStatusEventArgs(File.Exists(Url.Path)));
		}

		/// <summary>The sound file as the recording, as speaking into the microphone would make it; the recording ends.</summary>
		public void Feed(string file)
		{
			File.Copy(file, Url.Path, true);
			Stop();
		}
	}
}

namespace AudioToolbox
{
	public enum AudioFormatType { LinearPCM = 0x6c70636d, MPEG4AAC = 0x61616320, AppleIMA4 = 0x696d6134 }
}
