using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Tip
{
	public class TipRecordTableViewCell : UITableViewCell
    {
        /// <summary>
        /// The cell hosts a TipRecordViewController's view as its card content.
        /// </summary>
        private TipRecordViewController m_dataView;

        public TipRecordTableViewCell()
        {
        }

        public TipRecordTableViewCell(NSString identKey)
        {
        }

        public override void LayoutSubviews()
        {
        }

        public bool ShowJobNumber
        {
            set
            {
            }
        }

        /// <summary>
        /// Set only by the cell itself; the table reads it to size the row.
        /// </summary>
        public nfloat CellHeight { get; private set; }

        public void UpdateCell(TipRecord newData)
        {
        }

        /// <summary>
        /// Identifier for dequeuing reusable tip record cells; it must match the identifier used at
        /// registration.
        /// </summary>
        public static readonly NSString ReusableId = null;
    }

    internal class TipRecordTableViewSource : UITableViewSource
    {
        private TipRecordCollection m_tipRecords;

        public TipRecordTableViewSource(TipRecordCollection recs, List<TipSite> sites)
        {
        }
    }
}
