/*
 * Shows one checklist item group in a table row: its name, its description and a badge with the
 * count of unchecked items. Callers set Data and then call UpdateView, which reads the stored
 * group. The badge view is built once and reused, and each update refreshes its text and
 * visibility.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Checklist;
using System.CodeDom.Compiler;

namespace Dalvaria.WasteOnBoard.UILib
{
	[Register("CheckItemGroupCell")]
	public class CheckItemGroupCell : UITableViewCell
	{
		public static readonly UINib Nib;
		public static readonly NSString Key = new NSString("CheckItemGroupCell");
		private CheckItemGroup myData = null;
		private CustomBadgeView m_badgeView;
		
		static CheckItemGroupCell()
		{
			Nib = UINib.FromName("CheckItemGroupCell", NSBundle.MainBundle);
		}
		
		public CheckItemGroupCell(IntPtr handle) : base(handle)
		{
		}

		/// <summary>
		/// Only stores the group; nothing on screen changes until UpdateView runs.
		/// </summary>
		public CheckItemGroup Data{
			set{
				myData = value;
			}
		}

		public override void LayoutSubviews ()
		{
			base.LayoutSubviews ();
		}

		public void UpdateView()
		{
			if(myData!=null)
			{
				UpdateBadge();

				labName.Text = myData.Name;
				labDesc.Text = myData.Description;
			}else{
				if(m_badgeView != null)
					m_badgeView = null;
				
				labName.Text = null;
				labDesc.Text = null;
			}
		}

		private void UpdateBadge()
		{
			// A count of zero hides the badge rather than removing it, so a later nonzero count
			// shows the same view again; for example, 3 unchecked items give the text "3".
			if(myData.UncheckedCount > 0){
				var badgeText = myData.UncheckedCount.ToString();
				if(m_badgeView == null){
					m_badgeView = new CustomBadgeView(badgeText, 1f, false);
					m_badgeView.HasFrame = false;
					m_badgeView.HasShadow = true;
					m_badgeView.BadgeInsetColor = UIColor.Clear;
					UIColor c = UIColor.FromRGBA(0.1f, 0.1f, 0.75f, 1.0f);
					m_badgeView.BadgeTextColor = c;
					m_badgeView.BadgeFrameColor = c;
					m_badgeView.BadgeTextFontSize = 24;
					m_badgeView.BadgeCornerRoundness = 0.6f;
					m_badgeView.AdjustBadgeSize();
					// AdjustBadgeSize sets the size from the text, then this line places the badge
					// at x 640, y 10 and keeps that size; later resizes keep the position because
					// AdjustBadgeSize reuses Frame.X and Frame.Y.
					m_badgeView.Frame = new CoreGraphics.CGRect(new CoreGraphics.CGPoint(640, 10), m_badgeView.Frame.Size);
					BackgroundView.AddSubview(m_badgeView);
				}else{
					m_badgeView.BadgeText = badgeText;
					m_badgeView.AdjustBadgeSize();
				}
				m_badgeView.Hidden = false;
			}
			else
			{
				if(m_badgeView!=null)
					m_badgeView.Hidden = true;
			}
		}

		#region Outlets

		[Outlet]
		private UILabel labName { get; set; }

		[Outlet]
		private UILabel labDesc { get; set; }

		private void ReleaseDesignerOutlets()
		{
			if (labName != null) {
				labName.Dispose();
				labName = null;
			}

			if (labDesc != null) {
				labDesc.Dispose();
				labDesc = null;
			}
		}

		#endregion
	}
}
