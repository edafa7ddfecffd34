/*
 * Lets foreach walk a SectionManager's sections in list order. The non-generic enumerator returns
 * the generic one.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.UILib
{
	public partial class SectionManager<T>
	{
		/// <summary>
		/// The sections in position order.
		/// </summary>
		public IEnumerator<T> GetEnumerator ()
		{
			for (int i = 0; i < _sections.Count; i++)
				yield return _sections[i];
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return GetEnumerator ();
		}
	}
}
