/*
 * Defines a driver message and a collection that keeps messages newest first. Each message carries
 * its source, direction, sender and receiver truck numbers, time, status, text or predefined code,
 * and optional media bytes. A message can be linked back to the collection that holds it through
 * SetCollection and GetCollection. The collection adds each message at the front, so index 0 is
 * the newest, counts the unread ones and can mark them all read.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;


#endregion

namespace Dalvaria.WasteOnBoard.Model
{
    /// <summary>
    /// Position in this list follows arrival: Add and AddRange place new messages before older
    /// ones, but Insert puts a message at whatever index the caller names, so it can break that
    /// order.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxyAttribute(typeof(EnumerableDebuggerTypeProxy))]
    public class DriverMessageCollection : ObservableCollectionBase<DriverMessage>
    {
        public DriverMessageCollection()
        { }


        public void Add(DriverMessage item)
        {
            // Inserts at the front, so the newest message is at index 0.
            base.Insert(0, item);
        }

        public void AddRange(IEnumerable<DriverMessage> items)
        {
            // Each item goes to the front, reversing the input order, and only one change
            // notification is raised for the whole batch.
            foreach (DriverMessage i in items)
                Items.Insert(0, i);

            OnCollectionChanged();
        }


        public DriverMessage this[int index]
        {
            get { return base[index]; }
            set { base.SetItem(index, value); }
        }

        /// <summary>
        /// The newest message (messages are added at the front), or null when there is none.
        /// </summary>
        public DriverMessage LastDriverMessage
        {
            get { return Count > 0 ? this[0] : null; }
        }

        public int AmountOfUnreadMessage
        {
            // Counts by building a filtered list on each read, so the cost grows with the number
            // of messages.
            get { return this.FindAll(msg => msg.IsUnread == true).Count; }
        }

        /// <summary>
        /// Clears the unread flag on each message in place, so AmountOfUnreadMessage reads 0
        /// afterwards.
        /// </summary>
        public void SetAllMessageCompletedReading()
        {
            this.ForEach(msg => msg.IsUnread = false);
        }

        public void Remove(DriverMessage item)
        {
            base.Remove(item);
        }

        public void Insert(int index, DriverMessage item)
        {
            base.Insert(index, item);
        }
    }

    /// <summary>
    /// Only the source and the truck numbers are set at construction; IsUnread and IsDelivered
    /// start false, Time starts at DateTime.MinValue and Status at its enum default until set.
    /// </summary>
    [Serializable]
    public class DriverMessage : IPropertyNotifier
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private DriverMessageSource m_source;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private DriverMessageDirection m_direction;
        private bool m_isUnread;
        private bool m_isDelivered;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_senderTruckNum;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_receiverTruckNum;
        private DateTime m_time;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private bool m_isCustom;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_text;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_predefinedCode;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_jobNumber;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_mediaType;
        private byte[] m_mediaData;

        /// <summary>
        /// The collection this message was registered with through SetCollection; null until that
        /// call.
        /// </summary>
        private IObservableCollection m_collection;

        public DriverMessage(DriverMessageSource source, string senderTruckNum, string receiverTruckNum)
        {
            m_source = source;
            m_senderTruckNum = senderTruckNum;
            m_receiverTruckNum = receiverTruckNum;
        }


        #region Properties

        public DriverMessageSource Source
        {
            set { m_source = value; }
        }
        public DriverMessageDirection Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }

        /// <summary>
        /// Starts false, so a new message counts as read in AmountOfUnreadMessage until this is set
        /// to true.
        /// </summary>
        public bool IsUnread
        {
            get { return m_isUnread; }
            set { m_isUnread = value; }
        }
        public bool IsDelivered
        {
            set { m_isDelivered = value; }
        }
        public string SenderTruckNum
        {
            set { m_senderTruckNum = value; }
        }
        public string ReceiverTruckNum
        {
            set { m_receiverTruckNum = value; }
        }
        public DateTime Time
        {
            get { return m_time; }
            set { m_time = value; }
        }
        public DriverMessageStatus Status { get; set; }
        public bool IsCustom
        {
            set { m_isCustom = value; }
        }
        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }
        public string PredefinedCode
        {
            get { return m_predefinedCode; }
            set { m_predefinedCode = value; }
        }
        public string JobNumber
        {
            set { m_jobNumber = value; }
        }

        /// <summary>
        /// Virtual, so a subclass can change how the media type is reported; it is set
        /// independently of MediaData.
        /// </summary>
        public virtual string MediaType
        {
            get { return m_mediaType; }
            set { m_mediaType = value; }
        }
        /// <summary>
        /// The array is stored and returned as given, so writes into the returned array change the
        /// message's data.
        /// </summary>
        public byte[] MediaData
        {
            get { return m_mediaData; }
            set { m_mediaData = value; }
        }
        #endregion
        #region IPropertyUpdated of IObservableObject

        public void SetCollection(IObservableCollection collection)
        {
            m_collection = collection;
        }

        public IObservableCollection GetCollection()
        {
            return m_collection;
        }

        /// <summary>
        /// Does nothing with the name or old value; unlike Truck's version, it does not notify the
        /// linked collection.
        /// </summary>
        public void OnPropertyUpdated(string propName, object oldValue)
        {
        }
        #endregion
    }
}
