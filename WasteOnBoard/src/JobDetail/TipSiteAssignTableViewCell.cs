using System;
using System.Diagnostics;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.JobDetail
{
	public class TipSiteAssignTableViewCell : UITableViewCell
	{
	    public TipSiteAssignTableViewCell () : base()
		{
        }

	    public TipSiteAssignTableViewCell(NSString identKey) : base (UITableViewCellStyle.Default, identKey) 
        {
			SelectionStyle = UITableViewCellSelectionStyle.None;
			
			SeparatorInset = UIEdgeInsets.Zero;
			LayoutMargins = UIEdgeInsets.Zero;
    		
			ContentView.BackgroundColor = MyColorManager.FromUIColor(ColorConst.DefaultBackgroundColor);
			var frameSizeNeeded = new CGSize (565, 44*4- 18 + 62); // needs to be small as possible to allow you resize it in "LayoutSubViews"


			// Set a tip record view, this puts the drak border around the weight nunber, time, status (iru ICO) box etc
	        m_dataView = new TipSiteAssignViewController();
			m_dataView.CardItemUpdated += (object sender, EventArgs e) => 
			{
	            // 18 points are added to the card's content height to give the cell's row height.
	            var newHeight = (float)(m_dataView.ContentHeightForTableViewCell + 18);
                // The layout is redone and listeners are notified only when the height actually
                // changes, which avoids repeated reloads of the row.
                if (CellHeight != newHeight)
	            {
	                CellHeight = (float) newHeight;
					ContentView.Frame = new CGRect(0, 0, ContentView.Frame.Width, CellHeight);
					m_dataView.CardView.Frame = new CGRect(0, 0, ContentView.Frame.Width, CellHeight);
					ContentView.LayoutSubviews();
					LayoutSubviews();
					
	                // Lets the owning table re-query the row height.
	                OnNeedHeightUpdate();
				}
				SetNeedsDisplay();
				m_dataView.View.SetNeedsDisplay();
	        };
			
			// Add to display
			m_dataView.UpdateView();
			// This starting frame is temporary, since LayoutSubviews moves the card to y 0 with
			// at least the fixed height.
			m_dataView.CardView.Frame = new CGRect(0, 416, ContentView.Frame.Width, 350);
			ContentView.AddSubview(m_dataView.CardView);			
		}				
		private TipSiteAssignViewController m_dataView;
		public nfloat CellHeight { get; private set; }			

		#region "Card UI" 
		// Card UI

		public event EventHandler TipRecordAdded;

		/// <summary>
		/// Raised when the card's height changed, so the owning table can ask for the row height again.
		/// </summary>
		public event EventHandler NeedHeightUpdate;

		void OnNeedHeightUpdate()
		{
			NeedHeightUpdate?.Invoke(this, EventArgs.Empty);
		}
		
		public override void LayoutSubviews ()
		{
		 	Debug.WriteLine ("TipSiteAssignTableViewCell: LayoutSubviews");	

			const float height = 44*4 - 18; // required space to display task weights section on task page

			SetNeedsDisplay();
			m_dataView.View.SetNeedsDisplay();
			// The card frame is set on every layout pass to the cell height, with the fixed
			// height 44*4 - 18 = 158 as the minimum.
			nfloat cardHeight = CellHeight > height ? CellHeight : height;
			m_dataView.CardView.Frame = new CGRect(0, 0, ContentView.Frame.Width, cardHeight);            
            m_dataView.CardView.BackgroundColor = MyColorManager.FromUIColor(ColorConst.DefaultBackgroundColor);
			
			base.LayoutSubviews ();
		}

		public void UpdateCell (Session session, Job job)
		{
			m_dataView.Update (session , job);

	        // Matches the +18 padding used in the CardItemUpdated handler, so both paths give the
	        // same row height.
	        CellHeight = (float) (m_dataView.ContentHeightForTableViewCell + 18); 
			
			SetNeedsDisplay();
			m_dataView.View.SetNeedsDisplay();
			
		}
		
		#endregion "Card UI"

		// Contstants:
        public static readonly NSString ReusableId = new NSString("TipSiteAssignTableViewCell");        
	}
}
