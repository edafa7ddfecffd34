/*
 * A table cell loaded from the nib named by Key. IsValid is write-only; the log-off screen sets
 * it, and the cell only stores the value.
 */
using System;
using Foundation;
using UIKit;

namespace WasteOnBoard.DORBENO.VIR
{
	[Register("ConfirmBasicVirCell")]
	public class ConfirmBasicVirCell : UITableViewCell
	{
		public static readonly NSString Key = new NSString ("ConfirmBasicVirCell");
		public static readonly UINib Nib = UINib.FromName(Key, NSBundle.MainBundle);

	    private bool _isValid;

	    public bool IsValid
	    {
            set { _isValid = value; }
	    }

		protected ConfirmBasicVirCell(IntPtr handle) : base (handle)
		{
		}

		private void OnValueChanged(object sender, EventArgs eventArgs)
		{
		}

		#region IBouputlets

	    [Outlet] private UISwitch chkVir { get; set; }

        [Outlet] private UILabel lblText { get; set; }

		#endregion

		void ReleaseDesignerOutlets()
		{
		}

	}
}
