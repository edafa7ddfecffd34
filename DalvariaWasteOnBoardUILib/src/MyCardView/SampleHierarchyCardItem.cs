/*
 * A card view that holds child cards and hands their storage and event subscriptions to a
 * HierarchyCardHelper. Every update the helper reports is re-raised as this card's own
 * CardItemUpdated. That covers a child's own update and the adding or removing of a child, so a
 * change deep in the tree reaches whoever listens to the outermost card.
 */
using System;
using System.Collections.ObjectModel;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
    public class SampleHierarchyCardItem : UIView, IHierarchyCardItem
    {
        public SampleHierarchyCardItem()
        {
            // Subscribed once here. The helper field is initialised before this body runs, so it
            // is not null at this point.
            this.m_hierHelper.AnySubItemUpdated += HandleAnySubItemUpdated;
        }

        readonly HierarchyCardHelper m_hierHelper = new HierarchyCardHelper();

        void HandleAnySubItemUpdated (object sender, EventArgs e)
        {
            OnCardItemUpdated();
        }

        #region ICardItem implementation

        public event EventHandler CardItemUpdated;
        private void OnCardItemUpdated()
        {
            var eh = this.CardItemUpdated;
            if (eh != null)
                eh(this, EventArgs.Empty);
        }

        public UIView CardView
        {
            get { return this; }
        }


        public void UpdateView()
        {
        }
        #endregion

        #region IHierarchyCardItem implementation

        /// <summary>
        /// Goes through the helper, which hooks the child's update event and reports an update
        /// itself.
        /// </summary>
        public void AddSubItem(ICardItem item)
        {
            this.m_hierHelper.AddSubItem(item);
        }

        public void RemoveSubItem(ICardItem item)
        {
            this.m_hierHelper.RemoveSubItem(item);
        }

        public ReadOnlyCollection<ICardItem> SubCards
        {
            get { return this.m_hierHelper.SubCards; }
        }
        #endregion
    }
}
