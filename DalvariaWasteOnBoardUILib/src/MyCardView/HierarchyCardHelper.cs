using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
    // If a card needs to contain more than one card, you use this as a member.
    // The member then needs to forward all ICardItem method calls to this class.
    // And then whenever you add or remove items from the sub item collection,
    // you need to call the methods in this class, not directly to the collections.

    public class HierarchyCardHelper
    {
        public HierarchyCardHelper()
        {
        }

        public event EventHandler AnySubItemUpdated;

        // sub cards do not include the any card item we’re in, but may include
        // nested children. The order matters, it's the order they should be shown in.
        private List<ICardItem> m_subCards;

        // Some of the operations will want to do a lot of updates, and if all the observers
        // are told about each update, memory use can explode because observers (table cells
        // that need to update graphics) are not immediately destroyed.
        //
        // To make it easier to do replace operations, precede these updates with a BeginBatchUpdate
        // followed by an EndBatchUpdate. This will send a 'shadow update'  to refresh just this
        // card view object. It will refresh ourselves, and our own parent(s), but will only
        // update sub-cards for views added/removed during the batch update.

        private bool m_batchUpdateInProgress;

        /// <summary>
        /// Raises one update itself. Sub-item updates are ignored until EndBatchUpdate, but add and
        /// remove calls still raise updates.
        /// </summary>
        public void BeginBatchUpdate()
        {
            this.m_batchUpdateInProgress = true;

            OnUpdated();
        }

        /// <summary>
        /// Batches are not counted: the first End after any number of Begins clears the flag.
        /// </summary>
        public void EndBatchUpdate()
        {
            this.m_batchUpdateInProgress = false;

            OnUpdated();
        }

        /// <summary>
        /// The list is created lazily. The wrapper is live, so later adds and removes show through
        /// it.
        /// </summary>
        public ReadOnlyCollection<ICardItem> SubCards
        {
            get
            {
                if (this.m_subCards == null)
                    this.m_subCards = new List<ICardItem>();
                
                return this.m_subCards.AsReadOnly();
            }
        }

        public void AddSubItem(ICardItem item)
        {
            InsertSubItem(-1, item);
        }

        public void InsertSubItem(int index, ICardItem item)
        {
            if (this.m_subCards == null)
                this.m_subCards = new List<ICardItem>();

            // Any negative index appends. An index above Count throws from List.Insert.
            if (index < 0)
                this.m_subCards.Add(item);
            else
                this.m_subCards.Insert(index, item);

            // Adding the same item twice subscribes twice, so each of its updates is then raised
            // twice.
            item.CardItemUpdated += HandleCardItemUpdated;

            OnUpdated();
        }

        void HandleCardItemUpdated (object sender, EventArgs e)
        {
            if (this.m_batchUpdateInProgress)
                return;

            OnUpdated();
        }

        /// <summary>
        /// If the item is not a direct child, each hierarchical child is asked to remove it, which
        /// recurses further. The handler is removed and an update raised even when the item was not
        /// found.
        /// </summary>
        public void RemoveSubItem(ICardItem item)
        {
            if (this.m_subCards != null && this.m_subCards.Remove(item) == false)
            {
                foreach (var subCard in this.m_subCards)
                {
                    var hier = subCard as IHierarchyCardItem;
                    if (hier != null)
                    {
                        hier.RemoveSubItem(item);
                    }
                }
            }

            item.CardItemUpdated -= HandleCardItemUpdated;

            OnUpdated();
        }

        /// <summary>
        /// Unsubscribes the item and all its descendants. Removing a handler that was never added
        /// has no effect.
        /// </summary>
        private void RemoveSubItemsRecursive(ICardItem item)
        {
            var hierItem = item as IHierarchyCardItem;
            if (hierItem != null)
            {
                foreach (var subCard in hierItem.SubCards)
                {
                    RemoveSubItemsRecursive(subCard);
                }
            }
            item.CardItemUpdated -= HandleCardItemUpdated;
        }

        public void RemoveAllSubItems()
        {
            if (this.m_subCards == null)
                return;
          
            // Handlers are removed before Clear, so cleared items no longer raise updates here.
            foreach (ICardItem card in this.m_subCards)
            {
                RemoveSubItemsRecursive(card);
            }
            this.m_subCards.Clear();

            OnUpdated();
        }

        public void OnUpdated()
        {
            var eh = this.AnySubItemUpdated;
            if (eh != null)
                eh(this, EventArgs.Empty);
        }
    }
}
