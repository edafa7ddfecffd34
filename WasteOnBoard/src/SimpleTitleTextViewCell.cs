/*
 * A table cell registered as SimpleTitleTextViewCell, created through its handle constructor, with
 * no behaviour of its own.
 */
using System;

using Foundation;
using UIKit;

namespace WasteOnBoard
{
	[Register ("SimpleTitleTextViewCell")]
	public class SimpleTitleTextViewCell : UITableViewCell
	{
		public SimpleTitleTextViewCell(IntPtr handle) : base(handle)
		{
		}

		void ReleaseDesignerOutlets()
		{
		}
	}
}
