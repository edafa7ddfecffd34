/*
 * Shows one tip record per table cell. On its first layout the cell builds a
 * TipRecordViewController, sizes that controller's view to the cell's content area and takes the
 * view's height as CellHeight. UpdateCell forces that layout before handing the record over.
 * ShowJobNumber is stored, so a record view made later still gets it.
 */
using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Tip
{
	public class TipRecordTableViewCell : UITableViewCell
    {
        private TipRecordViewController m_dataView;

        public TipRecordTableViewCell() : base(UITableViewCellStyle.Default, ReusableId)
        {
        }

        public TipRecordTableViewCell(NSString identKey) : base(UITableViewCellStyle.Default, identKey)
        {
        }

        /// <summary>
        /// The record view is made on the first layout and kept for later updates.
        /// </summary>
        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            // Returning here keeps one record view per cell; later layout passes leave its frame
            // and CellHeight as first set.
            if (m_dataView != null)
                return;
            m_dataView = new TipRecordViewController { ShowJobNumber = m_showJobNumber };
            m_dataView.View.Frame = ContentView.Bounds;
            // The record view goes on the cell itself, not on ContentView, with the content area's
            // bounds at that first layout.
            AddSubview(m_dataView.View);
            CellHeight = m_dataView.View.Frame.Height;
        }

        bool m_showJobNumber;

        public bool ShowJobNumber
        {
            set
            {
                m_showJobNumber = value;
                if (m_dataView != null)
                    m_dataView.ShowJobNumber = value;
            }
        }

        public nfloat CellHeight { get; private set; }

        public void UpdateCell(TipRecord newData)
        {
            // This makes sure m_dataView exists, so Update has a view even when data arrives
            // before the first layout.
            LayoutSubviews();
            m_dataView.Update(newData);
        }

        public static readonly NSString ReusableId = (NSString)"TipRecordTableViewCell";
    }

    internal class TipRecordTableViewSource : UITableViewSource
    {
        private TipRecordCollection m_tipRecords;

        public TipRecordTableViewSource(TipRecordCollection recs, List<TipSite> sites)
        {
        }
    }
}
