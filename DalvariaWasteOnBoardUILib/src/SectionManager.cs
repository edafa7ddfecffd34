/*
 * Gives each distinct section an index in the order it was added and maps both ways. Adding a, b,
 * a gives a at 0, b at 1 and Count 2. Looking up a value or index that was never added throws
 * KeyNotFoundException.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.UILib
{
	public partial class SectionManager<T> : IEnumerable<T>
	{
		private Dictionary<T, int> _indexes;
		private Dictionary<int, T> _sections;

		public SectionManager ()
		{ 
			_indexes = new Dictionary<T, int>();
			_sections = new Dictionary<int, T>();
		}

		public T this [int index]
		{
			get {
				return _sections[index];
			}
		}

		public int this [T section] 
		{
			get {
				return _indexes[section];
			}
		}

		public int Count
		{
			get { return _indexes.Count; }
		}

		public void Add (T section)
		{
			if (_indexes.ContainsKey (section))
				return;
			
			var nNum = _indexes.Count;
			_indexes.Add (section, nNum);
			_sections.Add (nNum, section);
		}
	}
}
