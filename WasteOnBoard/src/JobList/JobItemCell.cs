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

		/// <summary>
		/// A reusable cell whose content is the job item's view.
		/// </summary>
		public JobItemCell(NSString identKey) : base(UITableViewCellStyle.Default, identKey)
		{
			DataView.View.Frame = ContentView.Bounds;
		}

		/// <summary>
		/// The row's view, made once and put in the cell's content.
		/// </summary>
		JobItemController DataView
		{
			get
			{
				if (m_dataView == null)
				{
					m_dataView = new JobItemController();
					ContentView.AddSubview(m_dataView.View);
				}
				return m_dataView;
			}
		}

	    /// <summary>
	    /// Each layout pass fits the job item's view to the cell.
	    /// </summary>
	    public override void LayoutSubviews()
	    {
			base.LayoutSubviews();

			    DataView.View.Frame = ContentView.Bounds;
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
			DataView.UpdateView(session, siteGroupIndex, siteIndex, jobIndex, viewMode);
	    }


    }

}
