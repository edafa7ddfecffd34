using CoreGraphics;
using UIKit;

namespace WasteOnBoard.DORBENO.VIR
{
	/// <summary>
	/// Cells shown as cards outside a table: they are given their size by the screen.
	/// </summary>
	public static class CardCellLayout
	{
		/// <summary>
		/// The cell and its content view take the size.
		/// </summary>
		public static void ConstrainLayoutToSize(this UITableViewCell cell, CGSize size)
		{
			cell.Frame = new CGRect(cell.Frame.X, cell.Frame.Y, size.Width, size.Height);
			cell.ContentView.Frame = new CGRect(0, 0, size.Width, size.Height);
		}
	}
}
