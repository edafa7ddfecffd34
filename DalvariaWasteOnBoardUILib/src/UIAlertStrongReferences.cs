using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.UILib
{
	/// <summary>
	/// Holds the keys (title or alert type) of the alerts that are up, so they are not collected
	/// while shown; one entry per key.
	/// </summary>
	public static class UIAlertStrongReferences
	{
		static readonly HashSet<object> s_references = new HashSet<object> ();

		public static void Add (object key)
		{
			lock (s_references)
				s_references.Add (key);
		}

		public static void Remove (object key)
		{
			lock (s_references)
				s_references.Remove (key);
		}
	}
}
