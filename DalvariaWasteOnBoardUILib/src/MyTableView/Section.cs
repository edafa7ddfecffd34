/*
 * A table section: header and footer titles, an extra RightView, and the ordered list of rows,
 * which starts empty and is changed in place.
 */
using System.Collections.Generic;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.MyTableView
{
	public class Section
	{
		private List < Row > m_rows;

		public Section()
		{
			m_rows = new List < Row>();
		}

		public Section(string header, string footer, UIView rightView) : this()
		{
			Header = header;
			Footer = footer;
			RightView = rightView;
		}

		public string Header { get; set; }

		public string Footer { get; set; }

		public UIView RightView { get; set; }

		public List < Row > Rows
		{
			get { return m_rows; }
		}
	}
}
