/*
 * Table cell that shows a card's title and detail text and serves as its own card view. Its layout
 * comes from the GenericCardItemCell nib, with labels, an icon and a delete button wired as
 * outlets. Setting Title or Detail changes nothing on screen until UpdateView copies them into the
 * labels. A tap on the delete button raises DeleteMe with the cell as sender.
 */
using System;
using UIKit;
using Foundation;
using System.Timers;
using Dalvaria.WasteOnBoard.Model;

namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
	[Register("GenericCardItemCell")]
	public class GenericCardItemCell : UITableViewCell, ICardItem
	{
		/// <summary>
		/// Nib and reuse key for a table view to register and dequeue this cell with.
		/// </summary>
		public static readonly UINib Nib = UINib.FromName("GenericCardItemCell", NSBundle.MainBundle);
		public static readonly NSString Key = new NSString("GenericCardItemCell");

        static UIImage _imgDelete;

		/// <summary>
		/// Called by the runtime when the cell is created from the nib or dequeued; it wraps the
		/// native object.
		/// </summary>
		public GenericCardItemCell(IntPtr handle) : base(handle)
		{
		}

		public string Title { get; set; }

		public string Detail { get; set; }

		public void UpdateView()
		{
			// Summary fields
			this.labTitle.Text = this.Title;
			this.labDetail.Text = this.Detail;

		}

		public bool ShowDeleteButton { get; set; }

		public event EventHandler DeleteMe;
		/// <summary>
		/// Selector the nib's delete button action is bound to; the name must match for taps to
		/// arrive here.
		/// </summary>
		[Action("OnDeleteMe:")]
		private void OnDeleteMe(NSObject sender)
		{
            var eh = this.DeleteMe;
            if (eh != null)
                eh(this, EventArgs.Empty);
		}

		public UIView CardView
		{
			get { return this; }
		}

		public event EventHandler CardItemUpdated;
		private void OnCardItemUpdated()
		{
			var eh = this.CardItemUpdated;
			if (eh != null)
				eh(this, EventArgs.Empty);
		}

		[Outlet]
		UIButton btnDeleteMe { get; set; }

		[Outlet]
		UIImageView imgIcon { get; set; }

		[Outlet]
		UIView innerView { get; set; }

		[Outlet]
		UILabel labDetail { get; set; }

		[Outlet]
		UILabel labTitle { get; set; }

		/// <summary>
		/// Disposes each outlet that is set and clears it, so later access sees null rather than a
		/// disposed wrapper.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (btnDeleteMe != null)
			{
				btnDeleteMe.Dispose();
				btnDeleteMe = null;
			}

			if (imgIcon != null)
			{
				imgIcon.Dispose();
				imgIcon = null;
			}

			if (innerView != null)
			{
				innerView.Dispose();
				innerView = null;
			}

			if (labDetail != null)
			{
				labDetail.Dispose();
				labDetail = null;
			}

			if (labTitle != null)
			{
				labTitle.Dispose();
				labTitle = null;
			}
		}
	}
}
