using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Util
{
	/// <summary>
	/// Helpers the screens share.
	/// </summary>
	public static partial class MyHelper
	{
		/// <summary>
		/// One line that sums up a code list: its descriptions joined by commas, empty for no list.
		/// </summary>
		public static string GetCodeListDescription(List<Code> codes)
		{
			return codes == null ? string.Empty : string.Join(", ", codes.Select(c => c.Description));
		}
	}
}
