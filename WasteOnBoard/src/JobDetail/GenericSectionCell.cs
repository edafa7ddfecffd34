/*
 * Lays out a card section in a cell: a title, a detail line, an optional right-hand view and a
 * vertical stack of sub cards kept by a HierarchyCardHelper. The sub-item methods and the
 * CardItemUpdated event go through that helper. UpdateView places the label texts, the right item
 * and each sub card's view, then grows the cell's frame to fit them. The cell can come from a nib
 * or be built in code from a title.
 */
using System;
using System.Collections.ObjectModel;

using Foundation;
using UIKit;

using Dalvaria.WasteOnBoard.UILib;
using Dalvaria.WasteOnBoard.UILib.MyCardView;


namespace WasteOnBoard.JobDetail
{
	[Register ("GenericSectionCell")]
	public class GenericSectionCell : UITableViewCell, IHierarchyCardItem
	{
		public static readonly NSString Key = new NSString ("GenericSectionCell");
		public static readonly UINib Nib;
		const string LogSource = "GenericSectionCell";

		/// <summary>
		/// Both constructors create it, so it is never null.
		/// </summary>
		private readonly HierarchyCardHelper _cardHelper;

		/// <summary>
		/// Nib path: the labels come from the outlets.
		/// </summary>
		public GenericSectionCell (IntPtr handle) : base (handle)
		{
			_cardHelper = new HierarchyCardHelper ();
		}

		/// <summary>
		/// Code path: the cell builds its own labels, with the detail label at y 30 under a title
		/// 25 points high; Lines = 0 lets the detail wrap over as many lines as it needs.
		/// </summary>
		public GenericSectionCell (string title)
		{
			Title = title;
			_cardHelper = new HierarchyCardHelper ();
			// Made in code, the section holds its own title and detail labels; its sub cards go below them.
			labTitle = new UILabel (new CoreGraphics.CGRect (10, 5, 300, 25));
			labDetail = new UILabel (new CoreGraphics.CGRect (10, 30, 300, 25)) { Lines = 0 };
			ContentView.AddSubview (labTitle);
			ContentView.AddSubview (labDetail);
		}

		#region Outlets

		[Outlet]
		UILabel labDetail { get; set; }

		[Outlet]
		UILabel labTitle { get; set; }

		/// <summary>
		/// Disposes each label that is still set and nulls it.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (labDetail != null) {
				labDetail.Dispose ();
				labDetail = null;
			}
			if (labTitle != null) {
				labTitle.Dispose ();
				labTitle = null;
			}
		}

		#endregion
		#region Public properties
		public string Title { get; set; }
		
		public string Detail { get; set; }
		
		/// <summary>
		/// The job cards the section lists.
		/// </summary>
		public System.Collections.Generic.List<ICardItem> JobList { get; set; } = new System.Collections.Generic.List<ICardItem> ();

		/// <summary>
		/// Raised with this section as the sender when RightItem_TouchUpInside runs.
		/// </summary>
		public event EventHandler OnFilterChanged;

		private void RightItem_TouchUpInside(object s, EventArgs e)
		{
			OnFilterChanged?.Invoke (this, e);
		}
		#endregion
		
		public void UpdateView ()
		{
			labTitle.Text = Title;
			// The detail text is cleared while any sub card is present, so the stack starts right
			// under an empty detail line.
			labDetail.Text = _cardHelper.SubCards.Count > 0 ? "" : Detail;
			// The right item (an add button the owner gives) goes beside the title.
			if (RightItem != null && RightItem.Superview != ContentView) {
				// The item is 30 wide, sits 5 points right of the title and matches the title's
				// height; it is placed only on the first call, because later calls find it already
				// in ContentView.
				RightItem.Frame = new CoreGraphics.CGRect (labTitle.Frame.Right + 5, labTitle.Frame.Y, 30, labTitle.Frame.Height);
				ContentView.AddSubview (RightItem);
			}
			// The sub cards are shown one under the other below the labels, and the section grows to hold them.
			var bottom = labDetail.Frame.Bottom;
			// With a detail bottom of 55 and cards 40 and 60 high, the cards are placed at y 55
			// and 95, indented 20, and the cell gets a height of 155 + 5 = 160.
			foreach (var card in _cardHelper.SubCards) {
				// Adding a view only when it is not already a subview keeps repeated calls from
				// adding it twice.
				if (card.CardView.Superview != ContentView)
					ContentView.AddSubview (card.CardView);
				card.CardView.Frame = new CoreGraphics.CGRect (20, bottom, ContentView.Frame.Width - 20, card.CardView.Frame.Height);
				bottom = card.CardView.Frame.Bottom;
			}
			Frame = new CoreGraphics.CGRect (Frame.X, Frame.Y, Frame.Width, bottom + 5);
		}
		
		public UIView RightItem { get; set; }

		/// <summary>
		/// The section is its own card view.
		/// </summary>
		public UIView CardView => this;

	    /// <summary>
	    /// Subscriptions go straight to the helper's AnySubItemUpdated, so this section keeps no
	    /// handler list of its own.
	    /// </summary>
	    public event EventHandler CardItemUpdated
	    {
	        add { _cardHelper.AnySubItemUpdated += value; }
	        remove { _cardHelper.AnySubItemUpdated -= value; }
	    }

        private void OnCardItemUpdated()
        {
            _cardHelper.OnUpdated();
        }

        public void BeginBatchUpdate()
        {
            _cardHelper.BeginBatchUpdate();
        }

        public void EndBatchUpdate()
        {
            _cardHelper.EndBatchUpdate();
        }

        public void AddSubItem(ICardItem item)
        {
            _cardHelper.AddSubItem(item);
        }

        public void InsertSubItem(int index, ICardItem item)
        {
            _cardHelper.InsertSubItem(index, item);
        }

        public void RemoveSubItem(ICardItem item)
        {
            _cardHelper.RemoveSubItem(item);
            // The card's view is detached here as well, because UpdateView only adds views and
            // never removes them.
            item.CardView.RemoveFromSuperview();
        }

        public void RemoveAllSubItems()
        {
            // The views are detached while SubCards still lists them; clearing the helper first
            // would leave them on screen with nothing left to find them by.
            foreach (var card in _cardHelper.SubCards)
                card.CardView.RemoveFromSuperview();
            _cardHelper.RemoveAllSubItems();
        }

        public ReadOnlyCollection<ICardItem> SubCards => _cardHelper.SubCards;

		/// <summary>
		/// Hides the right item and zeroes its frame so that it takes no space beside the title; a
		/// null RightItem is left alone.
		/// </summary>
		public void UpdateForHiddenButton()
		{
			if (RightItem != null) {
				RightItem.Hidden = true;
				RightItem.Frame = CoreGraphics.CGRect.Empty;
			}
		}
	}
}
