/*
 * A table cell loaded from the BreakHeader nib. It has outlets for an activity image and a process
 * title, and a write-only callback slot. The static constructor loads the nib once for the type,
 * and the handle constructor lets the runtime build the cell from that nib.
 */
using System;
using Foundation;
using UIKit;

namespace WasteOnBoard.DORBENO.Break
{
	[Register("BreakHeader")]	
	public class BreakHeader : UITableViewCell
    {
		#region Fields

		private Action _activityProgress;
	    public static readonly NSString Key = new NSString("BreakHeader");
		public static readonly UINib Nib;
		#endregion

		#region Constructors

		static BreakHeader()
		{
			Nib = UINib.FromName("BreakHeader", NSBundle.MainBundle);
			
		}

		public BreakHeader(IntPtr handle):base(handle)
		{
		}

		#endregion


		#region Properties

		/// <summary>
		/// Write-only: the assigned callback is kept in _activityProgress.
		/// </summary>
		public Action ActivityProgress
		{ 
			set { _activityProgress = value; }
		}

		#endregion	

		public override void AwakeFromNib()
		{
			
		}

		#region Outlets

		[Outlet]
		private UIImageView imgActivity { get; set; }

		[Outlet]
		private UILabel labProcessTitle { get; set; }

		#endregion Outlets

		#region Manual code

		private void ReleaseDesignerOutlets()
		{

		}

		#endregion Manual code
    }
}
