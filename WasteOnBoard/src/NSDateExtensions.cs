using System;
using Foundation;

namespace WasteOnBoard
{
	/// <summary>
	/// Turns a time into the NSDate the iOS pickers take.
	/// </summary>
	static class NSDateExtensions
	{
		public static NSDate ToNSDate(this DateTime value)
		{
			return (NSDate)value;
		}
	}
}
