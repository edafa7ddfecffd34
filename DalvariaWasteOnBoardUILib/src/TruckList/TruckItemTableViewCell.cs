/*
 * Hosts a truck item view controller's view inside a table cell's content view. UpdateCell creates
 * the controller on its first call and reuses it afterwards, passing in the truck each time and
 * refreshing the view.
 */
using Foundation;
using System;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Fleet;

namespace Dalvaria.WasteOnBoard.UILib.TruckList
{
	public class TruckItemTableViewCell : UITableViewCell
	{
		private TruckItemViewController m_dataView;
		public static readonly NSString ReusableId = new NSString("TruckItemCell");

		public TruckItemTableViewCell()
			: base(UITableViewCellStyle.Default, ReusableId)
		{
		}

		public TruckItemTableViewCell(NSString identKey)
			: base(UITableViewCellStyle.Default, identKey)
		{
		}

		public TruckItemViewController DataView
		{
			get
			{
				return m_dataView;
			}
		}

		public override void LayoutSubviews()
		{
			base.LayoutSubviews();
			if(m_dataView!=null)
			{
				// Each layout pass stretches the hosted view to fill the content view; UpdateCell
				// asks for such a pass.
				m_dataView.View.Frame = ContentView.Bounds;
			}
		}

		public nfloat CellHeight
		{
			get
			{
				// Before the first UpdateCell the height is 0; after it, the height is the hosted
				// content height plus 20 points, so 100 gives 120.
				if(m_dataView==null)
					return 0f;

				return m_dataView.ContentHeightForTableViewCell + 20f;
			}
		}

		public void UpdateCell(Truck data)
		{
			if (m_dataView == null)
			{
				m_dataView = new TruckItemViewController();
				m_dataView.View.AutosizesSubviews = true;
				ContentView.AddSubview(m_dataView.View);
				ContentView.BringSubviewToFront(m_dataView.View);
			}
			
			m_dataView.Truck = data;
			m_dataView.UpdateView();

			SetNeedsLayout();
		}
	}
	
}
