using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard
{
	/// <summary>
	/// Lookups in the session's code lists.
	/// </summary>
	public static class RefCodeHelper
	{
		/// <summary>
		/// The description of the code with the given id, or "" when the list has none.
		/// </summary>
		public static string FindCodeAsString(IEnumerable<Code> codes, string id)
		{
			var code = codes == null ? null : codes.FirstOrDefault(c => c.Id == id);
			return code == null ? "" : code.Description;
		}
	}
}
