using System;
using System.Reflection;
using ObjCRuntime;
using Foundation;
using UIKit;
using System.Globalization;

namespace Dalvaria.WasteOnBoard.Util
{
	public static class General 
	{
		#region Date Related Code
		/// <summary>
		/// Separator between the date part and the time part of date-time text, as in the ISO 8601
		/// "T" form.
		/// </summary>
		static char[] s_dateTimeSeparator = new char[] {'T'};

		// compare members by MetadataToken (stored as Name in the PropertyInfos from our IL creation)
		static Comparison<PropertyInfo> _piComparison = (piL, piR) => { return String.CompareOrdinal(piL.Name, piR.Name); };
		#endregion Date Related Code

		#region static Culture props. lazily loaded for perf reasons
		static CultureInfo s_cultureEnUs = null;
		#endregion

	}//end class
}//end namespace
