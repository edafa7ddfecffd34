/*
 * One table row: its view, selection and enabled flags, and a caller tag. MyTableView fills in
 * Section when the row's cell is built.
 */
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.MyTableView
{
	public class Row
	{
		public Row(UIView view)
		{
			View = view;
			Enabled = true;
		}

		public Row(UIView view, object tag) : this(view)
		{
			Tag = tag;
		}

		public UIView View { get; private set; }

		public bool Selected { get; set; }

		/// <summary>
		/// False by default, so taps on the row are ignored until it is set.
		/// </summary>
		public bool Selectable { get; set; }

		public bool Enabled { get; set; }

		public object Tag { get; set; }

		public Section Section { get; internal set; }
	}
}
