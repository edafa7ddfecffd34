/*
 * Stacks card views vertically in a scroll view, each stretched to this view's width and separated
 * by ItemSpace. Inserting, removing and updating cards lead to LayoutItems, which repositions
 * cards from a given index downward and sets the scroll content size. Hidden cards keep a Y
 * position but take up no room. Between BeginBatchUpdate and EndBatchUpdate, adding, reloading and
 * layout are skipped, and EndBatchUpdate then lays everything out once. A header card sits
 * directly on this view, outside the scroll view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using CoreAnimation;
using CoreGraphics;
using UIKit;
using Dalvaria.WasteOnBoard.Util;
using Dalvaria.WasteOnBoard.UILib.ExtensionMethods;

namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{    
	public partial class MyCardsView : UIView
	{
		#region Fields
        private static readonly string LogSource = typeof(MyCardsView).Name;

		public enum CardHeaderStyle
		{
			AlwaysVislble,
			AutoShowWhenScrollDown
		}

		private const float EPSILON = 0.01f;		

		private ICardItem m_header = null;
		private CardHeaderStyle m_headerStyle = CardHeaderStyle.AlwaysVislble;

		readonly UIScrollView m_scrollView;
		private nfloat m_headerHeight = 0;
		private readonly List<ICardItem> m_items;
		/// <summary>
		/// While this is true, the add, reload and layout methods return at once.
		/// </summary>
		private bool m_batchUpdateInProgress;
		#endregion

		#region Properties

		public MyCardsView()
		{
			m_items = new List<ICardItem>();
			m_scrollView = new UIScrollView();
			m_scrollView.BackgroundColor = UIColor.White;
			m_scrollView.Scrolled += HandleScrolled;
            AddSubview(m_scrollView);

			AutosizesSubviews = true;
		}

		public MyCardsView(CGRect frame) : base(frame)
		{
			m_items = new List<ICardItem>();
			m_scrollView = new UIScrollView();
			m_scrollView.BackgroundColor = UIColor.White;
			m_scrollView.Scrolled += HandleScrolled;
            AddSubview(m_scrollView);

			AutosizesSubviews = true;
		}

		/// <summary>
		/// Every scroll calls Canvas.FlipTabsIfNeeded with this view's Tag.
		/// </summary>
		void HandleScrolled (object sender, EventArgs e)
		{
			Canvas.FlipTabsIfNeeded (Tag);
		}

		public ICardItem Header
		{
			// Setting the current header again does nothing. The old header is unhooked and
			// removed. The new one is hooked and added to this view rather than to the scroll
			// view, so it does not scroll.
			set
			{
				if (m_header == value)
					return;

				if (m_header != null)
				{
					m_header.CardItemUpdated -= HandleHeaderUpdated; 
					m_header.CardView.RemoveFromSuperview();
				}
				
				m_header = value;
				if (m_header != null)
				{
                    m_header.CardItemUpdated += HandleHeaderUpdated;
                    AddSubview(m_header.CardView);
				}
				UpdateHeader();
			}
		}

		void HandleHeaderUpdated(object sender, EventArgs e)
		{
			UpdateHeader();
		}

		public CardHeaderStyle HeaderStyle
		{ 
			set
			{
				m_headerStyle = value;
			}
		}

		/// <summary>
		/// Adding the header's view again brings it in front of the other subviews.
		/// </summary>
		private void UpdateHeader()
		{
			if (m_header != null)
				AddSubview(m_header.CardView);
		}

		/// <summary>
		/// Read whenever a shadow is applied; changing it leaves existing cards as they are.
		/// </summary>
		public UIColor CardShadowColor { get; set; } = UIColor.Blue;

		public UIOffset CardShadowOffset
		{
			// Applies the offset, with radius 0.5, only to the current cards; cards added later
			// get an offset of zero.
			set
			{
				foreach (var item in m_items)
				{
					CreateCurveAndShadow(item.CardView, 0, CardShadowColor, 0.5f, value.Horizontal, value.Vertical);
				}
			}
		}
		#endregion

		public ReadOnlyCollection < ICardItem > Items
		{
			get { return m_items.AsReadOnly(); }
		}

		/// <summary>
		/// During a batch the card is not added here; LayoutItems adds it later, without this
		/// shadow.
		/// </summary>
		private void OnCardAdded(ICardItem item)
		{
			if (m_batchUpdateInProgress)
				return;

			m_scrollView.AddSubview(item.CardView);
			CreateCurveAndShadow(item.CardView, 0, CardShadowColor, 0.5f, 0, 0);
			LayoutItems();
		}

		private void OnCardRemoved (ICardItem item)
		{
            // A removed card is hidden, during a batch update too. Outside one it is also taken
            // from the list here. Reload then skips it.
            item.CardView.Hidden = true;
			if (m_batchUpdateInProgress)
				return;

			RemoveSubItemsRecursive (item);
			LayoutItems();
		}

        /// <summary>
        /// Removes only the given card from the list; null is ignored.
        /// </summary>
        private void RemoveSubItemsRecursive(ICardItem item)
        {
            if (item == null)
                return;

            m_items.Remove(item);
        }

		public void BeginBatchUpdate()
		{
			m_batchUpdateInProgress = true;
		}

		/// <summary>
		/// The flag is cleared first because every reload returns early while it is set. Then all
		/// cards are redrawn and laid out.
		/// </summary>
		public void EndBatchUpdate()
		{
			m_batchUpdateInProgress = false;
			ReloadItems(item => item != null);
		}

		/// <summary>
		/// Events from cards no longer in the list are ignored. For the others, layout is redone
		/// from that card onward.
		/// </summary>
		private void HandleCardItemUpdated(object sender, EventArgs e)
		{
			var item = sender as ICardItem;

			if (m_items.Contains(item))
			{
				var index = m_items.IndexOf(item);
				ReloadItem(index);
			}
		}

		/// <summary>
		/// index must lie between 0 and Count, as List.Insert requires. The card is laid out by
		/// OnCardAdded and again by Reload.
		/// </summary>
		public void InsertCard(int index, ICardItem item)
		{ 
			item.CardItemUpdated += HandleCardItemUpdated;
			m_items.Insert(index, item);

			OnCardAdded(item);
			Reload();
		}

		/// <summary>
		/// Cards are hidden but stay in the scroll view, and they keep their CardItemUpdated
		/// subscription, which HandleCardItemUpdated then ignores.
		/// </summary>
		public void RemoveAllCards()
		{
			foreach(var item in m_items) {
				HideCard(item);
			}
			m_items.Clear();
			Reload();
		}

		/// <summary>
		/// The card leaves the list before OnCardRemoved, so the Remove there finds nothing. Its
		/// view stays in the scroll view, hidden.
		/// </summary>
		public void RemoveCard(ICardItem item)
		{
			item.CardItemUpdated -= HandleCardItemUpdated;
			m_items.Remove(item);
			OnCardRemoved(item);


			Reload();
		}

		/// <summary>
		/// An index outside the list throws from the List indexer.
		/// </summary>
		public void RemoveCard(int index)
		{
			RemoveCard(m_items[index]);
			Reload();
		}

		public void ScrollToTop(int index)
		{ 
			if (index<m_items.Count && index>=0)
			{
				var item = m_items[index];
				ScrollToTop(item);
			}
		}

		/// <summary>
		/// Sets the vertical content offset to the card's Y without animation; X is unchanged.
		/// </summary>
		private void ScrollToTop(ICardItem item)
		{			
			var frame = item.CardView.Frame;

			var newPoint = m_scrollView.ContentOffset;
			newPoint.Y = frame.Y;

			m_scrollView.ContentOffset = newPoint;
		}

		/// <summary>
		/// Cards not in the list are ignored.
		/// </summary>
		public void EnsureCardVisible(ICardItem item)
		{
			if (item==null || m_items.IndexOf(item) < 0)
				return;

			var rect = item.CardView.Frame;
			// The target rect is raised by 10 points so that a margin above the card also shows.
			rect.Y -= 10;
			m_scrollView.ScrollRectToVisible(rect, true);
		}

		public void EnsureCardVisible(int index)
		{
			if (index < m_items.Count && index >= 0) {
				EnsureCardVisible(m_items [index]);
			}
		}

		public UIEdgeInsets Insets
		{
			set
			{
				m_scrollView.ContentInset = value;
			}
		}

		/// <summary>
		/// Gap between visible cards, also added below the last card in the content size.
		/// </summary>
		public float ItemSpace { get; set; }

		public void Reload()
		{
			Reload(false);
		}

        /// <summary>
        /// Skipped during a batch. Any card view without a superview is added to the scroll view
        /// before layout. With animated set, RemoveAllAnimationForView and then ShakeAnimating run
        /// on this view.
        /// </summary>
        public void Reload(bool animated)
        {
            if (m_batchUpdateInProgress)
                return;

            foreach (var item in m_items) {
				if (item.CardView.Superview == null)
					m_scrollView.AddSubview (item.CardView);
            }
            LayoutItems();

            if (animated)
            {
                RemoveAllAnimationForView(this);
                ShakeAnimating(this);
            }
        }

		/// <summary>
		/// Matching cards are redrawn, but layout always covers every card.
		/// </summary>
		public void ReloadItems(Predicate<ICardItem> match)
		{
			if (m_batchUpdateInProgress)
				return;

			foreach (var item in m_items.FindAll(match))			
					item.CardView.SetNeedsDisplay();
			
			LayoutItems();
		}

		/// <summary>
		/// Only cards of type T are tested; the list is copied first.
		/// </summary>
		public void ReloadItem<T>(Predicate<T> match) where T:class, ICardItem
		{
			if (m_batchUpdateInProgress)
				return;

			var allItems = m_items.ToArray();
			foreach(var item in allItems)
			{
				if (item is T)	{
					var childItem = item as T;
					if (match(childItem))
						childItem.CardView.SetNeedsDisplay();
				}
			}
			LayoutItems();
		}

		public void ReloadItem(Predicate<ICardItem> match)
		{
			if (m_batchUpdateInProgress)
				return;

			foreach (var item in m_items.FindAll(match))			
				item.CardView.SetNeedsDisplay();
			
			LayoutItems();
		}

		public void ReloadItem(ICardItem item)
		{
			if (m_batchUpdateInProgress)
				return;

			item.CardView.SetNeedsDisplay();
			LayoutItems();
		}

		public float SubCardIndent { get; set; }

		/// <summary>
		/// A valid index redraws that card and re-stacks the cards from it to the end. An invalid
		/// index is logged with the valid range; for example, index 5 with three cards lists 0,1,2.
		/// </summary>
		public void ReloadItem(int index)
		{
			if (m_batchUpdateInProgress)
				return;

			if (index >= 0 && index < m_items.Count) {
				var item = m_items [index];
				item.CardView.SetNeedsDisplay ();
				LayoutItems (index, index);
			} else {
				Logger.Error (LogSource, new Exception (String.Format ("Error reloading item at index {0}, valid item indexes = {1}", index, String.Join (",", Enumerable.Range (0, m_items.Count)))));
			}
		}

		/// <summary>
		/// Offsets all items from start to end.
		/// </summary>
		/// <param name="delta">The offset delta.</param>
		/// <param name="startIndex">The start item index.</param>
        void OffsetItems(nfloat delta, int startIndex)
        {            
            if (startIndex < m_items.Count)
            {
                for (int i = startIndex; i < m_items.Count; ++i)
                {
					var item = m_items [i];

					var frame = item.CardView.Frame;
					frame.Y -= delta;
					item.CardView.Frame = frame;
                }
            }
        }

		void OffsetSubItemsRecursive(ICardItem item, nfloat delta) 
		{
			if (item == null)
				return;

			if (m_items.IndexOf(item) >= 0) {
				item.CardView.Frame = item.CardView.Frame.OffsetY (delta);
			}
		}

		void LayoutItems()
		{
			LayoutItems (0, m_items.Count);
		}
        /// <summary>
        /// Skipped during a batch. Cards in [startIndex, endIndex) that are missing from the scroll
        /// view are added. The card at startIndex keeps its Y as the anchor. Each card from there
        /// on gets this view's width and keeps its own height at posY, and posY moves past it only
        /// if the card is visible. Example: ItemSpace 10, first card at Y 0 with height 50, second
        /// hidden, third with height 30 gives Y 0, 60 and 60, and content height 100.
        /// </summary>
        void LayoutItems(int startIndex, int endIndex)
        {
            if (m_batchUpdateInProgress)
                return;
            
            if (startIndex < 0)
                startIndex = m_items.Count > 0? 0 : -1;

			for(var i = startIndex; i < endIndex; ++i) {
				var item = m_items[i];
				if (!m_scrollView.Subviews.Contains ( item.CardView))					
					m_scrollView.AddSubview(item.CardView);					
			}

			nfloat posY = ItemSpace;

			// When startIndex is past the end, stacking continues below the last card.
			if (startIndex < m_items.Count)
				posY = m_items[startIndex].CardView.Frame.Y;
			else if (m_items.Count > 0)
				posY = m_items[m_items.Count - 1].CardView.Frame.Bottom + ItemSpace;	

			ICardItem lastVisibleItem = null;

			foreach(var item in m_items.Skip(startIndex))
			{
				if(item != null && item.CardView != null)
				{
					var curFrame = item.CardView.Frame;
					curFrame = new CGRect(0, posY, Frame.Size.Width, curFrame.Height);

					item.CardView.Frame = curFrame;

					lastVisibleItem = item;

					if (lastVisibleItem != null && lastVisibleItem.CardView != null && !lastVisibleItem.CardView.Hidden)
                    	posY = lastVisibleItem.CardView.Frame.Bottom + ItemSpace;
				}
			}

			// Content height is the last card's bottom plus ItemSpace, even if that card is
			// hidden.
			if (lastVisibleItem != null && lastVisibleItem.CardView != null)
            	m_scrollView.ContentSize = new CGSize (Frame.Size.Width, lastVisibleItem.CardView.Frame.Bottom + ItemSpace);

			m_scrollView.LayoutSubviews ();
		}

		/// <summary>
		/// Hide the specified card item in MyCardsView
		/// </summary>
		/// <param name="card">Card.</param>
		private void HideCard(ICardItem card)
		{
			// Hiding leaves the view in place; layout then gives it no room.
			card.CardView.Hidden = true;
		}

		/// <summary>
		/// Sets the corner radius and a fully opaque shadow on the layer; the shadow path is fixed
		/// to the view's bounds at call time.
		/// </summary>
		public static void CreateCurveAndShadow(UIView view, nfloat cornerRadius, UIColor shadowColor, nfloat shadowRadius, nfloat offsetX, nfloat offsetY)
		{		
			view.Layer.CornerRadius = cornerRadius;
			view.Layer.ShadowRadius = shadowRadius;
			view.Layer.ShadowColor = shadowColor.CGColor;
			view.Layer.ShadowOffset = new CGSize (offsetX, offsetY);
			view.Layer.ShadowOpacity = 1.0f;
			view.Layer.MasksToBounds = false;
			view.Layer.ShadowPath = UIBezierPath.FromRect(view.Bounds).CGPath;
		}

		/// <summary>
		/// Every layout pass runs Reload again and re-stacks all cards; inside a batch nothing
		/// moves.
		/// </summary>
		public override void LayoutSubviews()
		{			
			Reload();
		}
	}
}
