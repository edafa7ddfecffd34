/*
 * Hosts a fuel-stop row view, loaded from its nib, inside a table cell. The row's controller is
 * created on the first layout pass and sized to the content area. UpdateCell fills it, so
 * LayoutSubviews has to run first; GetCell in the tip and fuel list calls it explicitly.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.FuelStop
{
	public class FuelStopRecordTableCellView : UITableViewCell
	{
		private FuelStopRecordViewController m_dataView = null;
		public static readonly NSString ReusableId = (NSString)"FuelStopRecordTableCellView";

		public FuelStopRecordTableCellView()
			: base(UITableViewCellStyle.Default, ReusableId)
		{
		}
		public FuelStopRecordTableCellView(NSString identKey)
			: base(UITableViewCellStyle.Default, identKey)
		{
		}
		
		public override void LayoutSubviews ()
		{
            base.LayoutSubviews();
			
			if (m_dataView == null)
			{
				m_dataView = new FuelStopRecordViewController();
				m_dataView.View.Frame = ContentView.Bounds;
				AddSubview(m_dataView.View);
			}
		}
		
		public nfloat CellHeight
		{
			get
			{				
				try
				{
					if (m_dataView == null)
					{
						this.LayoutSubviews();
					}
					
					return m_dataView.ContentHeightForTableViewCell;
				}
				catch (Exception)
				{
					// If building or measuring the row view throws, a fixed height of 200 points
					// is used instead.
					return 200F;
				}
			}
		}
		
		public void UpdateCell(FuelStopRecord newData)
		{
			this.m_dataView.Update(newData);
		}
    }

}
