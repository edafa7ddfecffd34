using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.UILib;

namespace WasteOnBoard.JobList
{
	public class JobItemCell : UITableViewCell
	{
		public static readonly NSString ReusableId = new NSString("JobItemCell");
        private JobItemController m_dataView;
		public JobItemCell()
		{
		}

		public JobItemCell(NSString identKey)
		{
		}

	    /// <summary>
	    /// Runs on every layout pass, and each pass creates and adds another controller view to the
	    /// cell.
	    /// </summary>
	    public override void LayoutSubviews()
	    {
			base.LayoutSubviews();

				// The controller is held only by this field; the cell keeps no other reference to
				// it.
				m_dataView = new JobItemController();
			    m_dataView.View.Frame = ContentView.Bounds;
			    ContentView.AddSubview(m_dataView.View);
		}

	    /// <summary>
	    /// Stops any animation still running on the cell, so a reused cell shows no effect of
	    /// its previous row.
	    /// </summary>
	    public void RemoveEffect()
	    {
	        Layer.RemoveAllAnimations();
	    }

	    public void UpdateCell(Session session, int siteGroupIndex, int siteIndex, int jobIndex, JobItemViewMode viewMode)
	    {
	    }


    }

}
