using UIKit;

namespace WasteOnBoard.Summary
{
	// What the DORBENO statistics card asks of the bar: to sit in a view, and completed/pending
	// portions.
	public partial class PortionProgressBarView
	{
		/// <summary>
		/// A bar as wide as the parent, added to it.
		/// </summary>
		public PortionProgressBarView (UIView parent) : base (parent.Bounds)
		{
			parent.AddSubview (this);
		}

		public void Draw ()
		{
			SetNeedsDisplay ();
		}

		/// <summary>
		/// Completed in green, then pending in grey, each as its share of completed + pending.
		/// </summary>
		public void Draw (int completed, int pending)
		{
			float total = completed + pending;
			m_portions.Clear ();
			if (total > 0)
			{
				m_portions.Add (new Portion ("Completed", completed * 100 / total, UIColor.Green));
				m_portions.Add (new Portion ("Pending", pending * 100 / total, UIColor.LightGray));
			}
			SetNeedsDisplay ();
		}
	}
}
