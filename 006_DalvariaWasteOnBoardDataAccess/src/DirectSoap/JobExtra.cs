using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap
{
	/// <summary>
	/// Extra data kept per job, linking it back to its order line and order.
	/// </summary>
	[Serializable]
	internal class JobExtra : IJobExtra
	{
		private OrderLineMessage m_orderLine;
		private OrderInformation m_order;
		private EbaInfo m_eba;
		private LocationType m_internalDisposal;
		/// <summary>
		/// The address is nullable because a job may not be tied to a known address.
		/// </summary>
		private int? m_addresId;
		private List<Container> m_containers;
		[NonSerialized]
		private IObservableCollection m_collection;


		public JobExtra()
		{
		}

		/// <summary>
		/// Position of the job's site within the route sequence.
		/// </summary>
		public int JobSiteSequence
		{
			get;
		}

		public int JobUniqueId
		{
			get;
		}

		public int JobSiteUniqueId
		{
			get;
		}

		/// <summary>
		/// The order line that this job was built from.
		/// </summary>
		public OrderLineMessage OrderDetail
		{
			set
			{
				
			}
		}

		#region region public OrderInformation Order
		public OrderInformation Order
		{
			set
			{
				
			}
		}
		#endregion

		public Job Job
		{
			set
			{
			}
		}
		#region public EbaInfo EbaDocument

		public EbaInfo EbaDocument
		{
			get { return m_eba; }
			set
			{
				
			}
		}
		#endregion

		#region public LocationType InternalDisposal

		public LocationType InternalDisposal
		{
			get { return m_internalDisposal; }
			set
			{
				
			}
		}
		#endregion

		#region public int? AddresId

		public int? AddresId
		{
			get { return m_addresId; }
			set
			{
				
			}
		}
		#endregion

		#region containers
		public List<Container> Containers
		{
			get { return m_containers; }
			set
			{
				
			}
		}
		#endregion

		/// <summary>
		/// Null when the number of orders is unknown.
		/// </summary>
		public int? NumberOrOrders
		{
			get;
		}

		/// <summary>
		/// The tip sites of the order the job belongs to.
		/// </summary>
		public List<TipSite> TipSites
		{
			get { return m_order.TipSites; }
		}

		public DateTime ActualStartTime { get; set; }

		public DateTime ActualEndTime { get; set; }

		public TimeSpan ActualSpentTime { get; set; }

		public void SetCollection(IObservableCollection collection)
		{
			m_collection = collection;
		}
	}
}
