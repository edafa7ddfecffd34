using System;

namespace Dalvaria.WasteOnBoard.UILib
{
	public static class DateTimeExtensions
	{
		/// <summary>
		/// True for a date that was never set.
		/// </summary>
		public static bool IsNull (this DateTime date)
		{
			return date == default (DateTime);
		}
	}
}
