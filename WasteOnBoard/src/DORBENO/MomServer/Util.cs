using System;
using System.IO;
using Foundation;
using Dalvaria.WasteOnBoard.Model.Config;

namespace WasteOnBoard.Util
{
	public static class Util
	{
		/// <summary>
		/// The notification sound a sound file stands for: its file name (without extension) is the
		/// NotificationSound name; no file, or an unknown name, is None.
		/// </summary>
		public static int STypeToInt(NSUrl sound)
		{
			var name = sound == null ? null : Path.GetFileNameWithoutExtension(sound.Path);
			NotificationSound value;
			if (string.IsNullOrEmpty(name) || !Enum.TryParse(name, true, out value) || !Enum.IsDefined(typeof(NotificationSound), value))
				return (int)NotificationSound.None;
			return (int)value;
		}
	}
}
