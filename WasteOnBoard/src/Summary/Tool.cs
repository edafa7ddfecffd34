using System.Runtime.CompilerServices;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard
{
	/// <summary>
	/// Traces for the screens: EntryPoint logs, at debug level, that the calling method was entered.
	/// </summary>
	public static class Tool
	{
		public static void EntryPoint([CallerMemberName] string member = "", [CallerFilePath] string file = "")
		{
			Logger.TraceMethod(System.IO.Path.GetFileNameWithoutExtension(file), member);
		}
	}
}
