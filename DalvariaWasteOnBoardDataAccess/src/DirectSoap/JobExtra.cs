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
			get { return OrderMessage == null ? 0 : OrderMessage.SequenceNumber ?? 0; }
		}

		/// <summary>
		/// A job is an order line; its site is the line's order.
		/// </summary>
		public int JobUniqueId
		{
			get { return m_orderLine == null ? 0 : m_orderLine.OrderLineUniqueIdReference ?? 0; }
		}

		public int JobSiteUniqueId
		{
			get { return m_orderLine == null ? 0 : m_orderLine.OrderUniqueIdReference ?? 0; }
		}

		private OrderMessage OrderMessage
		{
			get { return m_order == null ? null : m_order.Order; }
		}

		/// <summary>
		/// The order line that this job was built from.
		/// </summary>
		public OrderLineMessage OrderDetail
		{
			get { return m_orderLine; }
			set
			{
				m_orderLine = value;
			}
		}

		#region region public OrderInformation Order
		public OrderInformation Order
		{
			get
			{
				return m_order;
			}
			set
			{
				m_order = value;
			}
		}
		#endregion

		/// <summary>
		/// Gives the job what its order line and order tell: number, route, sequence, service,
		/// container and its type, customer, contact, waste, address and schedule.
		/// </summary>
		public Job Job
		{
			set
			{
				var line = m_orderLine;
				var order = OrderMessage;
				value.JobNumber = JobUniqueId.ToString(System.Globalization.CultureInfo.InvariantCulture);
				value.RouteId = line.RouteUniqueIdReference ?? 0;
				value.Sequence = line.SequenceNumber ?? 0;
				value.ServiceDescription = line.ProductDescription ?? line.OrderDescription;
				value.ContainerNumber = line.ContainerNumber;
				// The container (bin) type is the order line's equipment type.
				value.ContainerType = line.EquipmentType;
				value.ContainerDesc = line.ContainerDescription;
				value.ContainersToService = (int)(line.Amount ?? 0);
				if (order == null)
					return;
				value.CustName = order.CustomerName;
				value.CallInContact = order.CustomerContactName;
				value.CallInPhone2 = order.ContactTelephoneNr;
				value.WasteType = order.WasteDescription;
				value.CustId = order.DebtorNoCustomer;
				value.CustAddress1 = order.NavAddressName ?? order.CustomerAddressName;
				value.CustCity = order.NavCityName;
				value.CustZip = order.CustomerPostalCode;
				// One schedule a job: the order's start and end time, else its window (an end after its start).
				if (order.StartTimeWindow.HasValue)
					value.ScheduledStartWindow = order.StartTimeWindow;
				if (order.StartTimeWindow.HasValue && order.EndTimeWindow.HasValue)
					value.ScheduledEndWindow = order.EndTimeWindow;
				if (order.StartTime.HasValue)
					value.ScheduledStartTime = order.StartTime;
				if (order.StartTime.HasValue && order.EndTime.HasValue)
					value.ScheduledEndTime = order.EndTime;
				// The place to drive to, in millionths of a degree (X the longitude, Y the latitude).
				if (order.NavXCoordinate.HasValue && order.NavYCoordinate.HasValue)
				{
					value.GeoLongitude = order.NavXCoordinate.Value / 1e6;
					value.GeoLatitude = order.NavYCoordinate.Value / 1e6;
				}
			}
		}
		#region public EbaInfo EbaDocument

		public EbaInfo EbaDocument
		{
			get { return m_eba; }
			set
			{
				m_eba = value;
			}
		}
		#endregion

		#region public LocationType InternalDisposal

		public LocationType InternalDisposal
		{
			get { return m_internalDisposal; }
			set
			{
				m_internalDisposal = value;
			}
		}
		#endregion

		#region public int? AddresId

		public int? AddresId
		{
			get { return m_addresId; }
			set
			{
				m_addresId = value;
			}
		}
		#endregion

		#region containers
		public List<Container> Containers
		{
			get { return m_containers ?? (m_containers = new List<Container>()); }
			set
			{
				m_containers = value;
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
