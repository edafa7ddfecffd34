using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
    /// <summary>
    /// Holds an order together with its jobs, status and disposal details; serializable for local
    /// storage.
    /// </summary>
    [Serializable]
    internal class OrderInformation
    {
        private OrderMessage m_order;
        /// <summary>
        /// Follows the processing status of the order, separately from the order message.
        /// </summary>
        private OrderState m_orderSate;
		private List<JobExtra> m_jobs;
		private EbaInfo m_eba;
        private LocationType m_internalDisposal;
      
        #region public OrderMessage Order
        public OrderMessage Order
        {
            get { return m_order; }
            set
            {
                m_order = value;
            }
        }
        #endregion

        public OrderState OrderState
        {
            get
            {
                return m_orderSate;
            }
            set
            {
                m_orderSate = value;
            }
        }

        /// <summary>
        /// The setter is private; callers add jobs to the list instead of replacing it.
        /// </summary>
        /// <summary>
        /// The jobs made from the order's lines.
        /// </summary>
        public List<JobExtra> Jobs
        {
            get
            {
                return m_jobs ?? (m_jobs = new List<JobExtra>());
            }
            private set
            {
                m_jobs = value;
            }
        }

        /// <summary>
        /// Tip sites for this order, set when its order message is taken in.
        /// </summary>
        public List<TipSite> TipSites
	    {
		    get;
		    internal set;
		}

	    #region public EbaInfo EbaInfo
		public EbaInfo EbaInfo
        {
            get { return m_eba; }
            set
            {
                m_eba = value;
            }
        }
        #endregion

        public LocationType InternalDisposal
        {
            get { return m_internalDisposal; }
            set
            {
                m_internalDisposal = value;
            }
        }

        
    }
}
