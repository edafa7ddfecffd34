using System;
using System.Collections.Generic;
using System.Linq;

namespace WasteOnBoard
{
	public partial class SimpleListViewController
	{
		/// <summary>
		/// A titled list of the objects, shown by their text; tapping a row hands its object to
		/// <paramref name="picked"/> and then raises ItemSelected.
		/// </summary>
		public SimpleListViewController(string title, IEnumerable<object> objects, Action<object> picked)
			: this(objects.Select(o => new Item(o.ToString(), null)), null)
		{
			Title = title;
			var list = objects.ToList();
			Done += (sender, e) => {
				picked(list[m_selectedIndex]);
				if (ItemSelected != null)
					ItemSelected(this, EventArgs.Empty);
			};
		}

		public event EventHandler ItemSelected;
	}
}
