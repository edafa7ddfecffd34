using System;

namespace WasteOnBoard.WasteDisposalDetail
{
	/// <summary>
	/// Argument checks for the waste disposal cards.
	/// </summary>
	public static class Verify
	{
		public static void ArgumentNotNull (object value, string name)
		{
			if (value == null)
				throw new ArgumentNullException (name);
		}
	}
}
