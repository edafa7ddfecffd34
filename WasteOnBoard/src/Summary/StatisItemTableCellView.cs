/*
 * A table cell that hosts a StatisItemViewController's view and sizes it to the whole cell on each
 * layout. UpdateCell passes one statistics item on to that view, and CellHeight gives the view's
 * fixed height for the table.
 */
using System;
using WasteOnBoard.Summary;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using CoreGraphics;

namespace WasteOnBoard.Summary
{	
	public class StatisItemTableCellView : UITableViewCell
	{
        public static readonly NSString ReusableId = new NSString ("StatisItemTableCellView");
		private StatisItemViewController m_dataView;

		public StatisItemTableCellView ()
		{
		}

        public StatisItemTableCellView (NSString identKey)
		{
            m_dataView = new StatisItemViewController ();
            AddSubview (m_dataView.View);
		}

        public override void LayoutSubviews ()
		{
			base.LayoutSubviews ();
			// Stretches the hosted view over the whole cell on each layout.
			m_dataView.View.Frame = new CGRect (0, 0, Frame.Width, Frame.Height);
		}

		public nfloat CellHeight
		{
            // Taken from the hosted view, so the table's row height matches its content.
            get { return m_dataView.ContentHeightForTableViewCell; }
		}

        public void UpdateCell (SessionStatisticsItem newData)
		{
			m_dataView.Update (newData);
		}
	}
}
