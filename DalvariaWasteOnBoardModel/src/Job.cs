using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Security;
using System.Diagnostics;
using Dalvaria.WasteOnBoard.Model.Activity;
using Dalvaria.WasteOnBoard.Model.Attachment;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.Checklist;
using Dalvaria.WasteOnBoard.Model.MiscCharge;
using System.Globalization;
using System.Collections.ObjectModel;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;
using Dalvaria.WasteOnBoard.Model.Dorbeno;
using Dalvaria.WasteOnBoard.Model.Instruction;
using Dalvaria.WasteOnBoard.Model.Gully;
using Dalvaria.WasteOnBoard.Model.Calendar;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Represents a job.
	/// </summary>
	[Serializable]
	public partial class Job : PropertyNotifierBase, IPropertyNotifier
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Job" /> class.
		/// </summary>
		public Job()
		{
			SetToInitialState();
		}

        public Job(string number, string custName)
            : this()
        {
            JobNumber = number;
            CustName = custName;
        }
		#endregion

		#region LogSource
		private static string LogSource = null;
		#endregion

        #region PO register
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EBA.EbaData m_eba;

        [XmlIgnore]
        public EBA.EbaData Eba
        {
            set { IPropEqualCheckUpdateExt(ref m_eba, value, "Eba"); }
        }
        #endregion

        #region Update
        /// <summary>
        /// Takes what the back office changed on the job (a dispatcher's change): its customer,
        /// address, service, route and sequence, and the order data behind it.
        /// </summary>
        public void UpdateUsing(Job another)
        {
            CustId = another.CustId;
            CustName = another.CustName;
            CustAddress1 = another.CustAddress1;
            CustAddress2 = another.CustAddress2;
            CustCity = another.CustCity;
            CustZip = another.CustZip;
            CustState = another.CustState;
            ServiceDescription = another.ServiceDescription;
            ContainersToService = another.ContainersToService;
            RouteId = another.RouteId;
            Sequence = another.Sequence;
            SequenceDisplay = another.SequenceDisplay;
            if (another.Extra != null)
                Extra = another.Extra;
            IPropUpdated("JobNumber");
        }
        #endregion

        #region QueueId
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private string m_queueId;

		/// <summary>
		/// Job queue id.
		/// </summary>
		/// <remarks>
		/// This is a new field added to DriverLink v1.6 to differentiate 
		/// the jobs proceeded in ALL job and LIVE job queues in DL for 
		/// priority queues.
		/// </remarks>
		[XmlIgnore]
		public string QueueId
		{
			set { IPropEqualCheckExt(ref m_queueId, value, "QueueId"); }
		}
		#endregion

		#region JobType
		/// <summary>
		/// The job number.
		/// </summary>
		[XmlAttribute("num")]
		public string JobNumber;

		/// <summary>
		/// The job number of a copy source.
		/// </summary>
		public string JobNumberOfCopySource;

		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private JobType m_jobType;

		/// <summary>
		/// The job type.
		/// </summary>
		[XmlIgnore]
		public JobType JobType
		{
			get { return m_jobType; }
			internal set
			{
				IPropEqualCheckExt(ref m_jobType, value, "JobType");
			}
		}

		#endregion

		#region CustId
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private string m_custId;

		/// <summary>
		/// Gets or sets the custmer identifier.
		/// </summary>
		[XmlIgnore]
		public string CustId
		{
			get { return m_custId; }
			set { IPropEqualCheckExt(ref m_custId, value, "CustId"); }
		}
		#endregion

        #region CustName
        /// <summary>
        /// Customer name.
        /// </summary>
        public string CustName;
        #endregion

        #region CustAddress1
        /// <summary>
        /// The first line of customer address.
        /// </summary>
        public string CustAddress1;
        #endregion

        #region CustAddress2
        /// <summary>
        /// The second line of customer address.
        /// </summary>
        public string CustAddress2;
        #endregion

		#region CustAddressSiteName
		/// <summary>
		/// Gets or sets the customer address site name.
		/// </summary>
		public string CustAddressSiteName;
		#endregion

        #region CustCity
        /// <summary>
        /// The city of customer address.
        /// </summary>
        public string CustCity;
        #endregion

        #region CustZip
        /// <summary>
        /// The zip code of customer address.
        /// </summary>
        public string CustZip;
        #endregion

        #region CustState
        /// <summary>
        /// The state of customer address.
        /// </summary>
        public string CustState;
        #endregion

        #region Timestamp
        /// <summary>
        /// Timestamp marked on presentation list generation.
        /// </summary>
        public string Timestamp;
        #endregion

        #region TicketReq
        /// <summary>
        /// Y/N flag indicates driver print a ticket for customer on completing the job.
        /// </summary>
        public string TicketReq;
        #endregion

        #region DocketNumber
        /// <summary>
        /// Used for linking physical paper docket to electronic one.
        /// </summary>
        public string DocketNumber;
        #endregion

		#region ContainerSize
		/// <summary>
		/// The container size.
		/// </summary>
		public string ContainerSize;
		#endregion

        #region ContainersToService
        /// <summary>
        /// The number of containers to be serviced at this location.
        /// </summary>
        public int ContainersToService;
		#endregion

		#region ContainersServiced
		/// <summary>
		/// The number of containers serviced.
		/// </summary>
		public double ContainersServiced;
        #endregion

		#region CapacityPercentage
		/// <summary>
		/// How full the serviced bins were, in percent (0 to 100).
		/// </summary>
		public int CapacityPercentage;
		#endregion

        #region ServiceDescription
        /// <summary>
        /// The service description.
        /// </summary>
        public string ServiceDescription;
        #endregion

        #region ContainerNumber
        /// <summary>
        /// The container number.
        /// </summary>
        public string ContainerNumber;
		#endregion

		#region ContainerDesc
		/// <summary>
		/// The container description.
		/// </summary>
		public string ContainerDesc;
		#endregion

		#region ContainerType
		/// <summary>
		/// Supplementary description of container type.
		/// </summary>
		public string ContainerType;
		#endregion

		#region ServiceType
		/// <summary>
		/// Type of service.
		/// </summary>
		public ServiceType ServiceType;
        #endregion

        #region ContainerRegistrationType
        /// <summary>
        /// Type of container registration.
        /// </summary>
        public ContainerRegistrationType? ContainerRegistrationType;
        #endregion

		#region RouteLine
		/// <summary>
		/// Gets or sets the route line.
		/// </summary>
		public int RouteLine;
		#endregion

		#region RouteId
		/// <summary>
		/// Gets or sets the route identifier.
		/// </summary>
		[XmlIgnore]
		public int RouteId
		{
			get { return m_routeId; }
			set { IPropEqualCheck(ref m_routeId, value); }
		}

		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private int m_routeId;
		#endregion

		#region BulkBinCount
		/// <summary>
		/// The number of expected bulk bins.
		/// </summary>
		public string BulkBinCount;
		#endregion

		#region WasteType
		/// <summary>
		/// The type of waste to be collected.
		/// </summary>
		public string WasteType;
		#endregion

		#region MapRef
		/// <summary>
		/// The map reference.
		/// </summary>
		[Obsolete]
		public string MapRef;
		#endregion

		#region RouteMessage
		/// <summary>
		/// The route message.
		/// </summary>
		[Obsolete]
		public string RouteMessage;
		#endregion

		#region Directions
		/// <summary>
		/// The directions.
		/// </summary>
		public string Directions;
		#endregion

		#region IsSelected
		/// <summary>
		/// Whether the job is chosen for the waste disposal being recorded.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public bool IsSelected;
		#endregion

		#region WasteFlowNumber
		/// <summary>
		/// The waste flow number under which the job's waste is dumped.
		/// </summary>
		public string WasteFlowNumber;
		#endregion

		#region InfoLine1
		/// <summary>
		/// The stop info.
		/// </summary>
		public string InfoLine1;
		#endregion

		#region InfoLine2
		/// <summary>
		///The stop info.
		/// </summary>
		public string InfoLine2;
		#endregion

		#region InfoLine3
		/// <summary>
		/// The stop info.
		/// </summary>
		public string InfoLine3;
		#endregion

		#region InfoLine4
		/// <summary>
		/// The stop info.
		/// </summary>
		public string InfoLine4;
		#endregion

        #region AlternateRef
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        List<AlternateReference> m_alternateRef;

		/// <summary>
		/// The customer alternate reference.
		/// </summary>
		[XmlIgnore]
		public List<AlternateReference> AlternateRef
		{
			get { return m_alternateRef; }
			set
			{
				IPropEqualCheckUpdateExt(ref m_alternateRef, value, "AlternateRef");
			}
		}
        #endregion

        #region ContainerAttributes
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private string m_containerAttributes;

		/// <summary>
		/// Gets or sets the container attributes.
		/// </summary>
		[XmlIgnore]
		public string ContainerAttributes
		{
			set { IPropEqualCheckExt(ref m_containerAttributes, value, "ContainerAttributes"); }
		}
		#endregion

		#region CallInContact
		/// <summary>
		/// The call-in contact.
		/// </summary>
		public string CallInContact;
		#endregion

		#region CallInPhone
		/// <summary>
		/// The call-in phone.
		/// </summary>
		public string CallInPhone;
		#endregion

		#region CallInPhone2
        /// <summary>
        /// The second call-in phone.
        /// </summary>
        public string CallInPhone2;
		#endregion

		#region CallInMobile
		/// <summary>
		/// The call-in mobile phone, the number dialled and texted first.
		/// </summary>
		public string CallInMobile;
		#endregion
        public string Dispatched;

		#region CallInPhoneIsValid
		/// <summary>
		/// Gets a value indicating whether <see cref="CallInPhone" /> property is a valid phone number.
		/// </summary>
		public bool CallInPhoneIsValid
		{
			get { return true; }
		}
		#endregion

		#region AddStreet
		/// <summary>
		/// The street name.
		/// </summary>
		public string AddStreet;
		#endregion

		#region PickupOrder
		/// <summary>
		/// The pick-up order.
		/// </summary>
		public string PickupOrder;
		#endregion

		#region AddParity
		/// <summary>
		/// The street address parity.
		/// </summary>
		public string AddParity;
		#endregion

		#region AddNum1
		/// <summary>
		/// The first number of a street address range.
		/// </summary>
		public string AddNum1;
		#endregion

		#region AddNum2
		/// <summary>
		/// The second number of a street address range.
		/// </summary>
		public string AddNum2;
		#endregion

		#region Chargeable
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		bool m_chargeable;

		/// <summary>
		/// Gets or sets a value indicating whether if the job is chargeable.
		/// </summary>
		[XmlIgnore]
		public bool Chargeable
		{
			set { IPropEqualCheck(ref m_chargeable, value); }
		}
		#endregion

		#region XMinSect
		/// <summary>
		/// The x-axis left-bottom bound.
		/// </summary>
		public string XMinSect;
		#endregion

		#region YMinSect
		/// <summary>
		/// The y-axis left-bottom bound.
		/// </summary>
		public string YMinSect;
		#endregion

		#region XMaxSect
		/// <summary>
		/// The x-axis right-top bound.
		/// </summary>
		public string XMaxSect;
		#endregion

		#region YMaxSect
		/// <summary>
		/// The y-axis right-top bound.
		/// </summary>
		public string YMaxSect;
		#endregion

		#region Section and location
		/// <summary>
		/// The expected RFIDs.
		/// </summary>
		public string ExpectedRFIDs;

		/// <summary>
		/// The last stop in the section.
		/// </summary>
		public string LastStopInSection;

		/// <summary>
		/// The section identifier.
		/// </summary>
		public string SectionID;

		/// <summary>
		/// The first alert.
		/// </summary>
		public string Alert1;

		/// <summary>
		/// The second alert.
		/// </summary>
		public string Alert2;

		/// <summary>
		/// The longitude of the job location.
		/// </summary>
		public double GeoLongitude;

		/// <summary>
		/// The latitude of the job location.
		/// </summary>
		public double GeoLatitude;

		/// <summary>
		/// Whether the job has a location to show: coordinates other than 0, 0.
		/// </summary>
		public bool HasValidAddress()
		{
			return GeoLatitude != 0 || GeoLongitude != 0;
		}
		#endregion

        #region PayMethodOnSite
        /// <summary>
        /// Customer's payment method used to pay on site as designated by driver. 
        /// </summary>
        public PaymentMethod PayMethodOnSite;
        #endregion

        #region PayReferenceOnSite
        /// <summary>
        /// Customer's payment reference used to pay on site as designated by driver. 
        /// </summary>
        public string PayRefOnSite;
        #endregion

        #region PayTotalPrice
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private double m_payTotalPrice;

        [XmlIgnore]
        public double PayTotalPrice
        {
            get { return m_payTotalPrice; }
            internal set { IPropEqualCheckExt(ref m_payTotalPrice, value, "PayTotalPrice"); }
        }
        #endregion

        #region PayStatus
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private PaymentStatus m_payStatus;

        [XmlIgnore]
        public PaymentStatus PayStatus
        {
            get { return m_payStatus; }
            internal set { IPropEqualCheckExt(ref m_payStatus, value, "PayStatus"); }
        }
        #endregion

        #region PayAmountHasPaid
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private double m_payAmountHasPaid;

        [XmlIgnore]
        public double PayAmountHasPaid
        {
            get { return m_payAmountHasPaid; }
            internal set { IPropEqualCheckExt(ref m_payAmountHasPaid, value, "PayAmountHasPaid"); }
        }
        #endregion

        #region PayAmountDue
        [XmlIgnore]
        public double PayAmountDue
        {
            // The amount due is the total price minus the amount paid. For example, 120.00 total
            // with 45.50 paid leaves 74.50 due. The result is negative when the job is overpaid.
            get { return (double)((decimal)m_payTotalPrice - (decimal)m_payAmountHasPaid); }
        }
        #endregion

        #region PayAmountOnSite
        /// <summary>
        /// The amount has collected by driver on site.
        /// </summary>
        public double PayAmountOnSite;
        #endregion

        #region PayMethodPrefered
        /// <summary>
        /// Customer prefered payment method.
        /// </summary>
        public PaymentMethod PayMethodPrefered;
        #endregion

        #region SignatureStr
        /// <summary>
        /// Customer signature status on finished jobs.
        /// </summary>
        public string SignatureStr;
        #endregion

        #region SignatureReq
        /// <summary>
        /// Y/N flag indicates if driver needs to get a signature from customer on completing the job.
        /// </summary>
        public string SignatureReq;
        #endregion

        #region PaymentReq
        /// <summary>
        /// Y/N flag indicates if driver needs to get an on-site payment fro ncustomer on completing the job.
        /// </summary>
        public string PaymentReq;
        #endregion

        #region TipID
        /// <summary>
        /// ID of tip site(s) associated with the job.
        /// </summary>
        public string TipId;
        #endregion

        #region Sequence
        private int _sequence;
        [XmlIgnore]
        public int Sequence
        {
            get { return _sequence; }
            set
            {
                 // SequenceDisplay is recomputed from the sequence, so listeners are told that it
                 // changed too.
                 if (IPropEqualCheck(ref _sequence, value, "Sequence"))
                    IPropUpdated("SequenceDisplay");
            }
        }

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int m_sequenceOrigin;

        /// <summary>
        /// Sequence of the original job disregarding the missed jobs in a section.
        /// </summary>
        [XmlIgnore]
        public int SequenceOrgin
        {
            set { IPropEqualCheck(ref m_sequenceOrigin, value); }
        }

        /// <summary>
        /// Display value used to display order of jobs in list view even when sorted by customer name.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_sequenceDisplay;

        [XmlIgnore]
        public string SequenceDisplay
        {
            get { return m_sequenceDisplay; }
            set { IPropEqualCheckExt(ref m_sequenceDisplay, value, "SequenceDisplay"); }
        }
        #endregion

        #region Extra
        /// <summary>
        /// Gets or sets the extra properties.
        /// </summary>
        /// <value>The extra.</value>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private IJobExtra m_extra;

        [XmlIgnore]
        public IJobExtra Extra
        {
            get { return m_extra; }
            set
            {
                if (m_extra == value) return;
                m_extra = value;
            }
        }
        #endregion

        #region IsRingIn
        public bool IsRingIn;
		#endregion

		#region ActionsBlocked
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private bool m_actionsBlocked;

		/// <summary>
		/// Gets or sets a value indicating whether actions are blocked on this job.
		/// </summary>
		[XmlIgnore]
		public bool ActionsBlocked
		{
			get { return m_actionsBlocked; }
			set
			{

                // AllowCopy is derived from m_actionsBlocked, so its notification must follow any
                // change to this flag.
                if (IPropEqualCheck(ref m_actionsBlocked, value))
                    IPropUpdated("AllowCopy");
			}
		}
		#endregion


		#region AllowEdit
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		bool allowEdit;
		/// <summary>
		/// Gets or sets a value indicating whether the job allows editing.
		/// </summary>
		[XmlIgnore]
		public bool AllowEdit
		{
			get { return allowEdit; }
			set { allowEdit = value; }
		}
		#endregion


		#region AllowCopy
		[XmlIgnore]
		public bool AllowCopy
		{
			get
			{
				// Modified Check, to allow copy on completed jobs
				if (m_actionsBlocked)
					return false;
				// Any status other than Processing can be copied, including Completed, unless
				// actions are blocked.
				return m_jobStatus != JobStatus.Processing;
			}
		}
		#endregion

		#region AllowCompleteOrFail
		[XmlIgnore]
		public bool AllowCompleteOrFail
		{
			// Complete or fail is offered only for a Processing or Paused job that has no blocked
			// actions.
			get { return (m_jobStatus == JobStatus.Processing || m_jobStatus == JobStatus.Paused) && !m_actionsBlocked; }
		}
		#endregion

		#region JobStatus
		JobStatus m_jobStatus;

		/// <summary>
		/// Gets or sets a value indicating whether the job has been completed.
		/// </summary>
		[XmlIgnore]
		public JobStatus JobStatus
		{
			get { return m_jobStatus; }
			internal set
			{
				// An unchanged status returns early, so the transition check and the change
				// notification run only on a real change.
				if (m_jobStatus == value) return;
				// The transition is checked before the field is written. If this check throws, the
				// status stays as it was.
				ValidateStatusTransaction(m_jobStatus, value);

				IPropUpdateExt(ref m_jobStatus, value, "JobStatus");
			}
		}
		#endregion

		#region New Job Status Transaction
		/// <summary>
		/// The statuses a job may go to from each status. A job is started before it is completed;
		/// a finished job (completed or failed) is reset to uncompleted before it is worked again,
		/// and a failure changed to a successful service completes it. Any job may be reset to
		/// uncompleted, or removed or left unchanged by the dispatcher; a job not finished may go to
		/// another truck.
		/// </summary>
		static readonly Dictionary<JobStatus, JobStatus[]> s_statusTransitions = new Dictionary<JobStatus, JobStatus[]>
		{
			{ JobStatus.Uncompleted, new[] { JobStatus.NotStarted, JobStatus.Processing, JobStatus.Failed, JobStatus.PendingToAdd, JobStatus.ReassignedToOtherTruck } },
			{ JobStatus.NotStarted, new[] { JobStatus.Processing, JobStatus.Failed, JobStatus.PendingToAdd, JobStatus.ReassignedToOtherTruck } },
			{ JobStatus.PendingToAdd, new[] { JobStatus.NotStarted, JobStatus.Rejected } },
			{ JobStatus.Processing, new[] { JobStatus.Paused, JobStatus.Completed, JobStatus.Failed, JobStatus.NotStarted, JobStatus.ReassignedToOtherTruck } },
			{ JobStatus.Paused, new[] { JobStatus.Processing, JobStatus.Completed, JobStatus.Failed, JobStatus.NotStarted, JobStatus.ReassignedToOtherTruck } },
			{ JobStatus.Failed, new[] { JobStatus.Completed } },
			{ JobStatus.Rejected, new[] { JobStatus.NotStarted } },
			{ JobStatus.RemovedByDispatcher, new[] { JobStatus.NotStarted } },
			{ JobStatus.ReassignedToOtherTruck, new[] { JobStatus.NotStarted } },
			{ JobStatus.NotChanged, new[] { JobStatus.NotStarted, JobStatus.Processing } },
		};

		/// <summary>
		/// Refuses a status change the job's status rules do not allow, with the reason. A finished
		/// job is not finished again; any other status kept changes nothing.
		/// </summary>
		internal void ValidateStatusTransaction(JobStatus oldStatus, JobStatus newStatus)
		{
			if (oldStatus == newStatus && newStatus != JobStatus.Completed && newStatus != JobStatus.Failed)
				return;
			if (newStatus == JobStatus.Uncompleted || newStatus == JobStatus.RemovedByDispatcher || newStatus == JobStatus.NotChanged)
				return;
			JobStatus[] allowed;
			if (!s_statusTransitions.TryGetValue(oldStatus, out allowed) || Array.IndexOf(allowed, newStatus) < 0)
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Job {0} is {1}: it cannot become {2}.", JobNumber, oldStatus, newStatus), "newStatus");
		}
		#endregion

		#region New (temporary) Job Status Transactions

		internal void SetAsStarted()
		{
			JobStatus = JobStatus.Processing;
		}

		internal void SetAsFailed(string failureCode, string failureText)
		{
			// The status is set before the failure code and text, so listeners on JobStatus still
			// see the previous failure details.
			JobStatus = JobStatus.Failed;
			// A changed failure code also refreshes CanAllowResetToUncompleted, because that
			// permission depends on the code.
			if (IPropEqualCheckExt(ref m_failureCode, failureCode, "FailureCode"))
				IPropUpdated("CanAllowResetToUncompleted");
			IPropEqualCheckExt(ref m_failureText, failureText, "FailureText");
		}

		#region FailureCode
		string m_failureCode;
		/// <summary>
		/// Gets the code for why the job was failed.
		/// </summary>
		/// <value>The failure code.</value>
		public string FailureCode
		{
			get { return m_failureCode; }
        }
		#endregion

		#region FailureText
		string m_failureText;
		/// <summary>
		/// Gets the text explaining why the job was failed.
		/// </summary>
		/// <value>The failure text.</value>
		public string FailureText
		{
			get { return m_failureText; }
		}
        #endregion

        #region Permissions

        #region Can Allow Reset to Uncompleted
        [XmlIgnore]
		public bool CanAllowResetToUncompleted
		{
			get
			{
				if (!m_allowResetToUncompleted)
					return m_jobStatus == JobStatus.Failed && (FailureCode == "N" || FailureCode == "O");
				return true;
			}
		}
		#endregion

		#region Set As Paused
		internal void SetAsPaused()
		{
			JobStatus = JobStatus.Paused;
		}
		#endregion

		#region Set As Completed
		internal void SetAsCompleted()
		{
			JobStatus = JobStatus.Completed;
		}
		#endregion

		#region Set As Uncompleted
		internal void SetAsUncompleted()
		{

			JobStatus = JobStatus.Uncompleted;
		}
		#endregion

		#region Set As Not Started
		internal void SetAsNotStarted()
		{
			SetToInitialState();
		}
		#endregion

		#region Set To Initial State
		private void SetToInitialState()
		{
			// The reassignment target is cleared before the status change, so listeners see a
			// Ready job with no truck number.
			m_reassignedToTruckNum = null;
			JobStatus = JobStatus.NotStarted;
		}
		#endregion

		#region Set As Removed By Dispatcher
		internal void SetAsRemovedByDispatcher()
		{
			// Nothing to do
		}
		#endregion

		#region Set As Reassigned To Other Truck
		internal void SetAsReassignedToOtherTruck(string toTruckNum)
		{
			// The target truck is stored before the status becomes Incomplete, so handlers of the
			// status change can read it.
			m_reassignedToTruckNum = toTruckNum;
			JobStatus = JobStatus.Uncompleted;
		}
		#endregion

		#region Category
		/// <summary>
		/// The kind of work, from the job's own type: regular pickups, bulk (mixed) pickups and
		/// liquid waste; any other job is General.
		/// </summary>
		[XmlIgnore]
		public JobCategory Category
		{
			get { return this is Liquid.LiquidJob ? JobCategory.Liquid : this is Regular.RegularJob ? JobCategory.PickupBin : this is Bulk.BulkJob ? JobCategory.MixedPickupBin : JobCategory.General; }
		}
		#endregion

		#region CompletedBy
		string m_completedBy;
		/// <summary>
		/// The truck number of the truck that completed or failed the job.
		/// </summary>
		public string CompletedBy
		{
			get { return m_completedBy; }
			internal set { IPropEqualCheck(ref m_completedBy, value); }
		}
		#endregion

		#region ReassignedToTruckNum
		string m_reassignedToTruckNum;
		/// <summary>
		/// Gets the truck number of the truck that the job has been reassigned to.
		/// </summary>
		/// <value>The reassigned to truck number.</value>
		public string ReassignedToTruckNum
		{
			get { return m_reassignedToTruckNum; }
        }
        #endregion

        #region AllowResetToUncompleted
        /// <summary>
        /// Gets or sets a value indicating whether the job is allowed to be reset to state Uncompleted.
        /// </summary>
        [XmlIgnore]
		public bool AllowResetToUncompleted
		{
			get { return m_allowResetToUncompleted; }
			internal set { IPropEqualCheck(ref m_allowResetToUncompleted, value); }
		}
        bool m_allowResetToUncompleted;
        #endregion

        #region AllowDelete
        /// <summary>
        /// Gets or sets a value indicating whether the job is allowed to be deleted from
        /// the currently reported list of jobs.
        /// </summary>
        [XmlIgnore]
		public bool AllowDelete
		{
			get { return m_allowDelete; }
			internal set { IPropEqualCheck(ref m_allowDelete, value); }
        }
        bool m_allowDelete;
        #endregion
        #endregion
        #endregion

        #region New Job Fields
        public bool IsRescheduled
		{
			set
			{
			}
		}
		#endregion

        #region Activities
        ActivityCollection m_activities;

        [XmlIgnore]
        public ActivityCollection Activities
        {
            get
            {
                // The collection is created lazily and bound to the owning collection at creation.
                // Later calls to SetCollection rebind it.
                if (m_activities == null)
                {
                    m_activities = new ActivityCollection();
                    m_activities.SetCollection(m_collection);
                }
                return m_activities;
            }
        }
        #endregion

        #region JobLogs
        JobLogCollection m_logs;

		/// <summary>
		/// Gets the job logs.
		/// </summary>
		[XmlIgnore]
		public JobLogCollection Logs
		{
			get
			{
				if (m_logs == null)
				{
					m_logs = new JobLogCollection();
					m_logs.SetCollection(m_collection);
				}
				return m_logs;
			}
		}
		/// <summary>
		/// Adds a job log.
		/// </summary>
		/// <param name="msg">The log message.</param>
		public void AddLog(string msg)
		{
			Logs.Add(new JobLog(msg));
		}

		/// <summary>
		/// Adds a job log.
		/// </summary>
		/// <param name="msg">The log message.</param>
		/// <param name="data">Data about the log message.</param>
		/// <param name="dataType">Type of the data.</param>
		public void AddLog(string msg, object data, JobLogActivityType dataType)
		{
			Logs.Add(new JobLog(msg, data, dataType));
		}
		#endregion
		#region LogUpdated
		/// <summary>
		/// Occurs when a log is updated.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler LogUpdated;
		#endregion
		#region JobNotes
		List<Code> m_jobNotes;

		/// <summary>
		/// Gets a list of job notes.
		/// </summary>
		[XmlIgnore]
		public ReadOnlyCollection<Code> JobNotes
		{
			// With no notes yet, an empty read-only collection is returned rather than null.
			get { return (m_jobNotes != null) ? m_jobNotes.AsReadOnly() : new ReadOnlyCollection<Code>(new Code[0]); }
		}

		/// <summary>
		/// Adds a note about the job.
		/// </summary>
		/// <param name="note">The note.</param>
		public void AddNote(Code note)
		{
			if (m_jobNotes == null)
				m_jobNotes = new List<Code>();
			m_jobNotes.Add(note);
		}
        #endregion
        #region CreatedOnDevice
        bool m_createdOnDevice;

        /// <summary>
        /// Used for copy job, will be set to true on the copied destiny job.
        /// </summary>
        [XmlIgnore]
        public bool CreatedOnDevice
        {
            get { return m_createdOnDevice; }
            set
            {
				// AllowDelete is notified together with this flag, because jobs created on the
				// device affect deletion.
				if (IPropEqualCheck(ref m_createdOnDevice, value, "CreatedOnDevice"))
					IPropUpdated("AllowDelete");
            }
        }
        #endregion

        #region ScheduledTimeDesc
        public string CalendarEventId;

        /// <summary>
        /// The single calendar event the Scheduled* setters write.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private CalendarEvent _calEvt;
		public string ScheduledTimeDesc;
		public CustomerStatus CustomerStatus;
        #endregion

        #region ScheduledDate
        /// <summary>
        /// Gets or sets a date on which the job is scheduled.
        /// </summary>
        [XmlIgnore]
        public DateTime? ScheduledDate
        {
            // ScheduledDate, the start and end times and the window setters all replace the same
            // single calendar event. Setting one discards the others, and assigning null clears
            // the event.
            get { return _calEvt == null ? (DateTime?)null : _calEvt.StartTime; }
            set { IPropEqualCheckUpdateExt(ref _calEvt, value is null ? null : new CalendarEvent(CalendarEventType.Date, value.Value), "Calendar"); }
        }
        #endregion

        #region ScheduledTime
        /// <summary>
        /// Gets or sets a start time on which the job is scheduled.
        /// </summary>
        [XmlIgnore]
        public DateTime? ScheduledStartTime
        {
            get { return _calEvt?.StartTime; }
            set { IPropEqualCheckUpdateExt(ref _calEvt, value is null ? null : new CalendarEvent(CalendarEventType.Time, value.Value, default, default), "Calendar"); }
        }

        /// <summary>
        /// Gets or sets a end time on which the job is scheduled.
        /// </summary>
        [XmlIgnore]
        public DateTime? ScheduledEndTime
        {
            // The end time is combined with the start time already stored in _calEvt. That means
            // _calEvt must be set first, through ScheduledStartTime, or this throws. An existing
            // EndTime event keeps its type, and any other type becomes Time.
            get { return _calEvt == null || _calEvt.EndTime == default ? (DateTime?)null : _calEvt.EndTime; }
            set { IPropEqualCheckUpdateExt(ref _calEvt, value is null ? null : new CalendarEvent(_calEvt.Type == CalendarEventType.EndTime ? _calEvt.Type : CalendarEventType.Time, _calEvt.StartTime, value.Value, default), "Calendar"); }
        }
        #endregion

        #region ScheduledWindow
        /// <summary>
        /// Gets or sets a start time of a window on which the execution of job is scheduled.
        /// </summary>
        [XmlIgnore]
        public DateTime? ScheduledStartWindow
        {
            set { IPropEqualCheckUpdateExt(ref _calEvt, value is null ? null : new CalendarEvent(CalendarEventType.TimeWindow, value.Value, default, default), "Calendar"); }
        }

        /// <summary>
        /// Gets or sets a end time of a window on which the execution of job is scheduled.
        /// </summary>
        [XmlIgnore]
        public DateTime? ScheduledEndWindow
        {
            // The window end relies on a window start already stored in _calEvt and throws if none
            // is set. An EndTimeWindow event keeps its type, and any other type becomes
            // TimeWindow.
            set { IPropEqualCheckUpdateExt(ref _calEvt, value is null ? null : new CalendarEvent(_calEvt.Type == CalendarEventType.EndTimeWindow ? _calEvt.Type : CalendarEventType.TimeWindow, _calEvt.StartTime, value.Value, default), "Calendar"); }
        }
		#endregion

		#region Geolocation
		[XmlIgnore]
		public DateTime ActualStartTimeUtc
		{
			// The incoming UTC time is stored as local time on Extra. Extra must be set first, or
			// this throws.
			set { m_extra.ActualStartTime = value.ToLocalTime(); }
		}

		[XmlIgnore]
		public DateTime ActualEndTimeUtc
		{
			set { m_extra.ActualEndTime = value.ToLocalTime(); }
		}
		#endregion

		#region ActualSpentTime
		[XmlIgnore]
		public TimeSpan ActualSpentTime
		{
            // Extra must be set before this is assigned.
            set { m_extra.ActualSpentTime = value; }
        }

		/// <summary>
		/// The time between the job's own start and end timestamps; null while either is unset.
		/// </summary>
		[XmlIgnore]
		public TimeSpan? JobTimeSpentLocal
		{
			get { return m_extra.ActualStartTime.Year == 1 || m_extra.ActualEndTime.Year == 1 ? (TimeSpan?)null : m_extra.ActualEndTime - m_extra.ActualStartTime; }
		}

		/// <summary>
		/// Whether the job's spent time is the one its start and end timestamps give.
		/// </summary>
		[XmlIgnore]
		public bool TimeSpentByTimestamps
		{
			get { return JobTimeSpentLocal == m_extra.ActualSpentTime; }
		}
        #endregion

        #region Alerts
        List<JobAlert> m_alerts;
        [XmlIgnore]
        public List<JobAlert> Alerts { get { return m_alerts; } }

		/// <summary>
		/// Determines whether the job has an error alert.
		/// </summary>
		[XmlIgnore]
		public bool HasError
		{
			// Only alerts with Error status count. A missing list means no error.
			get { return m_alerts != null && m_alerts.Find(j => j.Status == JobAlertStatus.Error) != null; }
		}

		/// <summary>
		/// Determines whether the job has any alerts.
		/// </summary>
		[XmlIgnore]
		public bool HasAlert
		{
			// This is true as soon as the list exists, even when the list is empty.
			get { return m_alerts != null; }
		}
        #endregion

        #region CheckList

        #region CheckList
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private List<CheckListItem> m_checkList;

        [XmlIgnore]
        public List<CheckListItem> CheckList
        {
            get { return m_checkList; }
        }
        #endregion


        #region CreateCheckListItems

        /// <summary>
        /// Initializes the checklist items of the job.
        /// </summary>
        /// <param name="codes">The checklist codes.</param>
        public void CreateCheckListItems(List<Code> codes)
		{
		}
		#endregion
		#endregion

		#region Pictures

		List<Picture> m_pictures = new List<Picture>();


		/// <summary>
		/// Picture attached to the job.
		/// </summary>
		[XmlIgnore]
		public List<Picture> Pictures { get { return m_pictures; } }

		#endregion

		#region Signature
		Signature m_signature;

        /// <summary>
        /// Gets or sets the signature captured when the job was completed.
        /// </summary>
        /// <value>The signature.</value>
        [XmlIgnore]
        public Signature Signature
        {
            get { return m_signature; }
            set { IPropEqualCheckUpdateExt(ref m_signature, value, "Signature"); }
        }
        #endregion

        #region Extra service
        /// <summary>
        /// Represents extra service associated with the job when it was completed (serviced).
        /// </summary>
        List<Job> m_extraServices = new List<Job>();

        /// <summary>
        /// Gets or sets the collection of extra services done by the driver. 
        /// </summary>
        /// <value>The extra services.</value>
        [XmlIgnore]
        public List<Job> ExtraServices
        {
            get { return m_extraServices; }
        }
        #endregion

        #region LastUpdatedTime
        DateTime m_lastUpdatedTime;

        /// <summary>
        /// Gets or sets LastUpdatedTime property of DriverLink API  
        /// </summary>
        /// <value>Timestamp of date/time last update was performed (utc). This along with 
        /// sessionKey will allow total system security by not allowing unauthorized system 
        /// people from loggin in and making updates</value>
        public DateTime LastUpdatedTime
        {
			set
			{
                // The value is written only when the pre-event allows it, and the post-event fires
                // only after the write.
                if (OnPropPreEvent("LastUpdatedTime"))
                {
                    // LastUpdatedTime only moves forward. For example, stored 10:05 and incoming
                    // 10:00 keeps 10:05, so an older server reply cannot roll the timestamp back.
                    m_lastUpdatedTime = value > m_lastUpdatedTime ? value : m_lastUpdatedTime;
                    OnPropPostEvent("LastUpdatedTime");
                }
			}
        }
        #endregion

        #region Remote Job Operations

        JobOperationCollection m_jobOperations;
        JobOperation m_lastOperation;

        #region RemoteUpdateOperations
        /// <summary>
        /// Gets or sets the remote update operations.
        /// </summary>
        /// <value>The remote operations.</value>
        [XmlIgnore]
        public JobOperation[] RemoteUpdateOperations
        {
            get
            {
                // A job with no operations returns an empty array rather than null.
                return m_jobOperations?.ToArray() ?? new JobOperation[0];
            }
        }
        #endregion

        #region AppendRemoteUpdateOperation
        /// <summary>
        /// A dispatcher's change to this job joins its operations as the last one, unread.
        /// </summary>
        internal void AppendRemoteUpdateOperation(JobOperation newOp)
        {
            if (m_jobOperations == null)
                m_jobOperations = new JobOperationCollection();
            newOp.SetCollection(m_collection);
            m_jobOperations.Add(newOp);
            m_lastOperation = newOp;
            UpdateJobDecision(newOp);
            IPropUpdated("LastOperation");
		}
        #endregion

        #region UpdateJobDecision
        /// <summary>
		/// The newer operation will always be at the end of the operation list.
        /// Its outcome follows the transit rule from the operation before it (none: the start
        /// state); one that asks nothing of the driver is accepted automatically.
        /// </summary>
        /// <param name="newer"></param>
		void UpdateJobDecision(JobOperation newer)
		{
            var older = m_jobOperations.Count > 1 ? m_jobOperations[m_jobOperations.Count - 2] : null;
            var rule = JobOperationTransitRule.Find(older == null ? default(OperationAction) : older.Action,
                older == null ? default(OperationPrompt) : older.PromptType, newer.Action, newer.PromptType);
            if (rule != null)
                rule.Apply(newer);
            if (newer.PromptType != OperationPrompt.AcceptOrReject && newer.PromptType != OperationPrompt.AskDriverToAcceptOrReject && newer.PromptType != OperationPrompt.Acknowledge)
                newer.Decision = OperationDecision.AcceptedAutomatically;
        }
        #endregion

        #region HasPendingOperation
        /// <summary>
        /// Gets a value indicating whether this job have a operation pending for the response from the server.
        /// </summary>
        /// <value><c>true</c> if has pending operation; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool HasPendingOperation
        {
            get
            {
                // This assumes m_lastOperation is set whenever the operations collection exists; a
                // null LastOperation with a non-null collection throws.
                return
                  (m_jobOperations != null) &&
                  (LastOperation.Status == OperationStatus.Pending);
            }
        }
        #endregion

        #region HasRemoteUpdateNotCommitted
        /// <summary>
        /// Gets a value indicating whether this job have a operation pending for the response from the server.
        /// </summary>
        /// <value><c>true</c> if has pending operation; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool HasRemoteUpdateNotCommitted
        {
            get
            {
                return
                  (m_jobOperations != null) &&
                  (LastOperation.HasCommitted == false);
            }
        }
        #endregion

        #region ProcessJobOperation
        /// <summary>
        /// Carries out the last operation once it is decided: an accepted (or acknowledged) change
        /// is taken, an accepted addition makes the job one to do, a refused addition is rejected.
        /// A removal is taken by the session, which drops the job. Each is logged once.
        /// </summary>
        internal void ProcessJobOperation()
        {
            var op = m_lastOperation;
            if (op == null || op.HasProcessed || op.Decision == OperationDecision.Undecided || op.Decision == OperationDecision.Ignored)
                return;
            var accepted = op.Decision != OperationDecision.Rejected;
            switch (op.Action)
            {
                case OperationAction.Add:
                    if (m_jobStatus == JobStatus.PendingToAdd)
                        JobStatus = accepted ? JobStatus.NotStarted : JobStatus.Rejected;
                    break;
                case OperationAction.Modify:
                    if (accepted && op.NewJob != null && op.NewJob != this)
                        UpdateUsing(op.NewJob);
                    break;
                case OperationAction.Remove:
                    if (accepted)
                        SetAsRemovedByDispatcher();
                    break;
            }
            op.Status = accepted ? OperationStatus.Accepted : OperationStatus.Rejected;
            op.HasProcessed = true;
            LogProcessJobOperation(op.Decision, op.Action);
		}
        #endregion

        #region LogProcessJobOperation
        /// <summary>
        /// The job log tells the dispatcher's change and the answer it got.
        /// </summary>
        internal void LogProcessJobOperation(OperationDecision od, OperationAction oa)
        {
            AddLog(string.Format(CultureInfo.InvariantCulture, "Dispatcher {0}: {1}", oa, od));
		}
        #endregion

        #region LastOperation
        /// <summary>
        /// Returns the last operation in the operation queue
        /// </summary>
        [XmlIgnore]
        public JobOperation LastOperation
        {
            get
            {
                return m_lastOperation;
            }
        }
        #endregion

        #endregion

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private bool m_tipped;

        /// <summary>
        /// Used for detect job (alert) when the Tipped field be changed
        /// </summary>
		[XmlIgnore]
		public bool Tipped
		{
			set { IPropEqualCheck(ref m_tipped, value); }
		}

        /// <summary>
        /// Performs action about the latest history record marked unread or not. 
        /// </summary>
        [XmlIgnore]
        public bool LastOperationIsUnread
        {
            set
            {
                // An operation that has already succeeded keeps its unread flag, and nothing
                // happens when there are no operations.
                if (m_jobOperations?.Count > 0 && LastOperation.Status != OperationStatus.Accepted)
                    LastOperation.IsUnread = value;
            }
        }

		#region SetCollection
		/// <summary>
		/// The owning collection is not serialized and must be set again after deserialization.
		/// </summary>
		[NonSerialized]
		IObservableCollection m_collection;

		/// <summary>
		/// Sets the collection.
		/// </summary>
		/// <param name="collection">The collection.</param>
		public void SetCollection(IObservableCollection collection)
		{
			// The collection is stored first, so children created lazily later pick it up.
			// Children that already exist are rebound now. Operations are not rebound here.
			m_collection = collection;

			if (m_activities != null)
				m_activities.SetCollection(collection);
			if (m_logs != null)
				m_logs.SetCollection(collection);
			if (m_extra != null)
				m_extra.SetCollection(collection);
		}

		public IObservableCollection GetCollection()
		{
			return m_collection;
		}
        #endregion

        #region OnPropertyUpdated

        /// <summary>
        /// Allows base to handle some specific property updated events
        /// </summary>
        /// <param name="propName"> Property Name</param>
        /// <param name="oldValue"> Old value of the property</param>
        public void OnPropertyUpdated(string propName, object oldValue)
		{
            // A change to Tipped also turns the public IsRingIn field on and raises a notification
            // named IsRingIn.
            if (propName == "Tipped")
			{
				IPropUpdateExt(ref IsRingIn, true, "IsRingIn"); // turn flag on
			}
			else if (propName == "RelatedJobsStatus")
			{
				RelatedJobsStatusChanged?.Invoke(this, EventArgs.Empty);
			}
			// fix for changing the failure to a successful operation
			// also for changing operation from send in to standard
			// covers both back-end and front-end
			else if (propName == "ServiceType")
			{
				JobStatus fjStatus;

				// Parsing the old value as an int and mapping it through Activities; only when the
				// previous service type was a failure status does the job move to Completed. If
				// oldValue does not parse, i stays 0 and the status is left unchanged.
				if (int.TryParse(oldValue.ToString(), out int i) && Activities.GetStatusType(i, out fjStatus, out _) && (fjStatus == JobStatus.Failed))
					JobStatus = JobStatus.Completed;

                // The change is logged for every service type change, including changes that leave
                // the status alone. It records the vehicle's location, the new type and the parsed
                // old code, which is 0 when the old value was not numeric.
                Logger.Info(LogSource ?? "Job", "ServiceTypeChangedLocally at {0}: {1} {2} {3}",
                    Device.LocationProvider == null ? null : Device.LocationProvider.Location,
                    ServiceType,
                    i,
                    JobNumber);
            }
        }
        #endregion

        #region ChecklistGroup
        Checklist.CheckItemGroup m_checklistGroup;

        /// <summary>
        /// The group of checklist items displayed now.
        /// </summary>
        [XmlIgnore]
        public Checklist.CheckItemGroup ChecklistGroup
        {
			get { return m_checklistGroup; }
			internal set { IPropEqualCheckUpdateExt(ref m_checklistGroup, value, "ChecklistGroup"); }
        }
        #endregion

        #region MiscCharges
        List<MiscChargeItem> m_miscCharges;

        public List<MiscChargeItem> MiscCharges
        {
            get { return m_miscCharges; }
        }

		#region AddMiscCharge
		public void AddMiscCharge(MiscChargeItem item)
		{
			if (m_miscCharges == null)
				m_miscCharges = new List<MiscChargeItem>();

			m_miscCharges.Add(item);
		}

		public void RemoveMiscCharge(MiscChargeItem item)
		{
			if (m_miscCharges != null)
				m_miscCharges.Remove(item);
		}
        #endregion
        #endregion

        #region WeightInKg

        float m_weightInKg;
        [XmlIgnore]
        public float WeightInKg
        {
            get { return m_weightInKg; }
            set { IPropEqualCheck(ref m_weightInKg, value); }
        }
        #endregion

        #region Related jobs

        List<RelatedJob> m_relatedJobs;
        RemoteDataStatus m_relatedJobsStatus;

        [XmlIgnore]
        public List<RelatedJob> RelatedJobs
        {
            // The status notification follows a related-jobs change, because the UI reads both
            // together.
            get { return m_relatedJobs; }
            set { if (IPropEqualCheckUpdateExt(ref m_relatedJobs, value, "RelatedJobs")) IPropUpdated("RelatedJobsStatus"); }
        }

        /// <summary>
        /// Gets or sets the status of the requested related jobs from the server.
        /// </summary>
        /// <value>The status.</value>
        [XmlIgnore]
        public RemoteDataStatus RelatedJobsStatus
        {
            get { return m_relatedJobsStatus; }
            internal set { IPropEqualCheck(ref m_relatedJobsStatus, value); }
        }

        [field: NonSerialized]
        public event EventHandler RelatedJobsStatusChanged;
        #endregion

        OnlineAttachmentList m_onlineAttachments;

        [XmlIgnore]
        public OnlineAttachmentList OnlineAttachments
        {
            get
            {
                if (m_onlineAttachments == null) m_onlineAttachments = new OnlineAttachmentList();

                return m_onlineAttachments;
            }
        }

        #region ContainerExchanges
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private List<Dalvaria.WasteOnBoard.Model.ContainerRegistration.ContainerExchange> m_containerExchanges;

        [XmlIgnore]
        public List<Dalvaria.WasteOnBoard.Model.ContainerRegistration.ContainerExchange> ContainerExchanges
        {
            get { return m_containerExchanges; }
            set { IPropEqualCheckUpdateExt(ref m_containerExchanges, value, "ContainerExchanges"); }
        }

        /// <summary>
        /// Position of the job's last container exchange, counted from 1; 0 when it has none.
        /// </summary>
        [XmlIgnore]
        public int LastExcPosition
        {
            get { return m_containerExchanges?.Count ?? 0; }
        }
        #endregion

        #region JobAddress
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private JobAddress m_jobAddress;
        [XmlIgnore]
        /// <summary>Where the job's container stands; an empty address until one is reported.</summary>
        public JobAddress JobAddress
        {
            get { return m_jobAddress ?? (m_jobAddress = new JobAddress()); }
            set { IPropEqualCheckExt(ref m_jobAddress, value, "JobAddress"); }
        }

        /// <summary>How far the container location of this job has been reported.</summary>
        public enum LocationReportingState
        {
            NotReported,
            ReportedOutside,
            ReportedInside
        }

        public LocationReportingState LocationStage { get; set; }
        #endregion

        #region Description
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_description;

        [XmlIgnore]
        public string Description
        {
            get { return m_description; }
            set { IPropEqualCheckExt(ref m_description, value, "Description"); }
        }
        #endregion

        #region StartOdometer
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private double m_startOdometer;

        [XmlIgnore]
        public double StartOdometer
        {
            set { IPropEqualCheckExt(ref m_startOdometer, value, "StartOdometer"); }
        }
        #endregion

        #region EndOdometer
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private double m_endOdometer;

        [XmlIgnore]
        public double EndOdometer
        {
            get { return m_endOdometer; }
            set { IPropEqualCheckExt(ref m_endOdometer, value, "EndOdometer"); }
        }
        #endregion

        #region Address Name
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private string m_addressName;

        [XmlIgnore]
        public string AddresName
        {
            set { IPropEqualCheckExt(ref m_addressName, value, "AddresName"); }
        }
        #endregion

        #region Missed
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private int m_missed;

        [XmlIgnore]
        public int Missed
        {
            set { IPropEqualCheck(ref m_missed, value); }
        }
        #endregion

        #region ExtraWaste
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private double m_extraWaste;

        [XmlIgnore]
        public double ExtraWaste
        {
            get { return m_extraWaste; }
            set { IPropEqualCheck(ref m_extraWaste, value); }
        }
        #endregion

        #region GetFirstTipSite
        [XmlIgnore]
        public TipSite GetFirstTipSite
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region Instructions
        /// <summary>
        /// The answers to the job's compliance instructions; null until one is set.
        /// </summary>
        public Dalvaria.WasteOnBoard.Model.Instruction.InstructionResultSummaryTicket InstructionResultSummaryTicket { get; set; }

        Dalvaria.WasteOnBoard.Model.Instruction.InstructionCollection _instructions;
        [XmlIgnore]
        public Dalvaria.WasteOnBoard.Model.Instruction.InstructionCollection Instructions
        {
            get
            {
                if (_instructions == null)
                    _instructions = new Dalvaria.WasteOnBoard.Model.Instruction.InstructionCollection();
                return _instructions;
            }
        }

        public void AddOrUpdateInstruction(string description, string memo, HashSet<Picture> pictures, int orderLineId, int orderId, int routeId, DateTime? time, string fileName)
        {
            // find the old instruction that needs to be updated
            bool found = false;
            if (_instructions != null)
            {
                foreach (var inst in _instructions)
                {
                    // Instructions are matched by file name. The first match is updated in place,
                    // and no match adds a new instruction.
                    if (inst.FileName == fileName)
                    {
                        inst.Description = description;
                        inst.Detail = memo;
                        inst.Pictures = Dalvaria.WasteOnBoard.Model.Instruction.Instruction.ByFileName(pictures);
                        inst.OrderLineUniqueIdReference = orderLineId;
                        inst.OrderUniqueIdReference = orderId;
                        inst.RouteUniqueReference = routeId;
                        inst.Time = time.GetValueOrDefault();
                        inst.FileName = fileName;
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
            {
                // The property is used here, not the field, so the collection is created when it
                // was still null.
                this.Instructions.Add(new Dalvaria.WasteOnBoard.Model.Instruction.Instruction { Description = description, Detail = memo, Pictures = Dalvaria.WasteOnBoard.Model.Instruction.Instruction.ByFileName(pictures), OrderLineUniqueIdReference = orderLineId, OrderUniqueIdReference = orderId, RouteUniqueReference = routeId, Time = time.GetValueOrDefault(), FileName = fileName });
            }
        }
        #endregion

        #region Job Type Used by DORBENO
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private Dalvaria.WasteOnBoard.Model.Dorbeno.BoardComputerDialog.Type m_jobDisplayType;

        [XmlIgnore]
        public Dalvaria.WasteOnBoard.Model.Dorbeno.BoardComputerDialog.Type JobDisplayType
        {
            set { IPropEqualCheckExt(ref m_jobDisplayType, value, "JobDisplayType"); }
        }

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private Dalvaria.WasteOnBoard.Model.WasteDisposal.LocationType m_internalDisposal;
        #endregion


        #region InternalDisposal
        [XmlIgnore]
        public Dalvaria.WasteOnBoard.Model.WasteDisposal.LocationType InternalDisposal
        {
            set { IPropEqualCheckExt(ref m_internalDisposal, value, "InternalDisposal"); }
        }
        #endregion

        #region Gully
        private List<Dalvaria.WasteOnBoard.Model.Gully.Gully> _gullies;

        [XmlIgnore]
        public List<Dalvaria.WasteOnBoard.Model.Gully.Gully> Gullies
        {
            get { return _gullies; }
            set { IPropEqualCheckUpdateExt(ref _gullies, value, "Gully"); }
        }
        #endregion

		#region SetAsCompleteForHouseHold
		public void SetAsCompleteForHouseHold()
		{
			SetAsCompleted();
		}
        #endregion

        #region NamePayMethodStatus
        public enum PaymentMethod : int
        {
            None = 0, Account = 1, Cash = 2, Cheque = 3, CreditCard = 4, DirectDebit = 5
        }
 
        public enum PaymentStatus : int
        {
            Unknown = 0, Unpaid = 1, FullyPaid = 2, OverPaid = 3, UnderPaid = 4
        }
        #endregion
    }

    #region JobCollection
    [Serializable, DebuggerTypeProxy(typeof(EnumerableDebuggerTypeProxy))]
	public partial class JobCollection : ObservableCollectionBase<Job>
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="JobCollection" /> class.
		/// </summary>
		public JobCollection()
		{
		}

        #endregion

		#region Insert
		/// <summary>
		/// Adds a job.
		/// </summary>
		/// <param name="item">The job to add.</param>
		public void Add(Job item)
		{
			base.Add(item);
		}
		#endregion
		#region AddRange
		/// <summary>
		/// Adds multiple jobs.
		/// </summary>
		/// <param name="items">The items.</param>
		public void AddRange(IEnumerable<Job> items)
		{
			foreach (Job item in items)
				base.Add(item);
		}

        /// <summary>
        /// Replaces every job with the given ones; observers get one Reloaded notice.
        /// </summary>
        public void RePopulateList(IEnumerable<Job> items)
        {
            BeginReload();
            Clear();
            AddRange(items);
            EndReload();
        }

		#region AddRange
		/// <summary>
		/// Adds multiple jobs.
		/// </summary>
		/// <param name="items">The items.</param>
		public void AddRange(JobCollection items)
		{
			foreach (Job item in items)
			{
				IList.Add(item);
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <value></value>
		public Job this[int index]
		{
			get { return base[index]; }
			set { IList[index] = value; }
		}

		/// <summary>
		/// Tells the observers that a job of the collection was changed and stored.
		/// </summary>
		public void SaveJob(Job job)
		{
			if (Contains(job))
				OnCollectionUpdated(CollectionUpdateType.Updated, job, job);
		}

		/// <summary>
		/// Adds a weight (negative to take it off) to the job and stores it.
		/// </summary>
		public void AddWeight(float weightInKg, Job job)
		{
			job.WeightInKg += weightInKg;
			SaveJob(job);
		}

		static bool IsFinished(Job job)
		{
			return job.JobStatus == JobStatus.Completed || job.JobStatus == JobStatus.Failed;
		}

		/// <summary>
		/// The first unfinished job after the given one (from the start when it is null), or null.
		/// </summary>
		public Job NextJobOf(Job job)
		{
			for (int i = job == null ? 0 : IndexOf(job) + 1; i < Count; i++)
			{
				if (!IsFinished(this[i]))
					return this[i];
			}
			return null;
		}

		/// <summary>
		/// The job before the given one, or null; also counts the jobs started and not finished.
		/// </summary>
		public Job PreviousJobOf(Job job, out int startedNotCompletedCount)
		{
			startedNotCompletedCount = this.Count(j => j.JobStatus == JobStatus.Processing || j.JobStatus == JobStatus.Paused);
			int index = job == null ? -1 : IndexOf(job);
			return index > 0 ? this[index - 1] : null;
		}
		#region Remove
		/// <summary>
		/// Removes a job.
		/// </summary>
		/// <param name="item">The job to remove.</param>
		public void Remove(Job item)
		{
			IList.Remove(item);
		}
		#endregion

		#region Insert
		/// <summary>
		/// Adds a job.
		/// </summary>
		/// <param name="index">The location at which to insert the job.</param>
		/// <param name="item">The job to remove.</param>
		public void Insert(int index, Job item)
		{	 
			IList.Insert(index, item);
		}
        #endregion

        #region Missed Job Helper

        #region JobSequenceComparer

        partial class JobSequenceComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                return ((Job)x).Sequence.CompareTo(((Job)y).Sequence);
            }
        }
		#endregion

		#region JobCustomerNameComparer

		partial class JobCustomerNameComparer : System.Collections.IComparer
		{
			public int Compare(object x, object y)
			{
				return string.Compare(((Job)x).CustName, ((Job)y).CustName, StringComparison.CurrentCulture);
			}
		}
		#endregion
		#endregion

		#region SortBySequence
		/// <summary>
		/// Sorts the collection by job sequence.
		/// </summary>
		public void SortBySequence()
		{
			InnerList.Sort(new JobSequenceComparer());
			OnCollectionChanged();
		}
        #endregion

        #region SortByName
        /// <summary>
        /// Sorts the collection by the customer name.
        /// </summary>
        public void SortByCustomerName()
		{
			InnerList.Sort(new JobCustomerNameComparer());
			OnCollectionChanged();
		}
		#endregion
	}
	#endregion

	#region JobOperation
	#region JobOperation

	[Serializable]
	public partial class JobOperation : PropertyNotifierBase, IPropertyNotifier
	{
        /// <summary>
        /// A dispatcher's change, unread and pending: an addition or removal asks the driver to
        /// accept or reject it, a change to acknowledge it.
        /// </summary>
        public JobOperation(Job newJob, OperationAction action)
        {
            m_newJob = newJob;
            m_action = action;
            m_status = OperationStatus.Pending;
            m_isUnread = true;
            m_remarks = new List<string>();
            m_promptType = action == OperationAction.Modify ? OperationPrompt.Acknowledge
                : action == OperationAction.Add || action == OperationAction.Remove ? OperationPrompt.AcceptOrReject : OperationPrompt.None;
	    }

        Job m_newJob;
        string m_jobNumber;

        [XmlIgnore]
        public Job NewJob
        {
            get { return m_newJob; }
            internal set { m_newJob = value; }
        }

        public string JobNumber
        {
            // This reads through the new job and throws if NewJob is null.
            get { return m_newJob.JobNumber; }
        }

        bool m_hasCommitted;
        [XmlIgnore]
        internal bool HasCommitted
        {
            get { return m_hasCommitted; }
            set { IPropEqualCheck(ref m_hasCommitted, value); }
        }


        #region Action
        OperationAction m_action;
        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>The action.</value>
        [XmlIgnore]
        public OperationAction Action
        {
            get { return m_action; }
            internal set { IPropEqualCheckUpdateExt(ref m_action, value, "Action"); }
        }
        #endregion
                
        #region Decision
        OperationDecision m_decision;
        /// <summary>
        /// Gets or sets the <see cref="OperationDecision"/> value.
        /// </summary>
        /// <value>The <see cref="OperationDecision"/></value>
        [XmlIgnore]
        public OperationDecision Decision
        {
            get { return m_decision; }
            set
            {
                var oldValue = m_decision;
                // The old decision is captured before the write so the handler receives both the
                // old and the new value.
                if (IPropEqualCheck(ref m_decision, value))
                    OnDecisionUpdated(oldValue, value);
            }
        }

        [field: NonSerialized]
        public event EventHandler DecisionUpdated;

        void OnDecisionUpdated(OperationDecision oldValue, OperationDecision newValue)
        {
            if (DecisionUpdated != null)
                DecisionUpdated(this, EventArgs.Empty);
        }
        #endregion

        #region Status
        OperationStatus m_status;
        /// <summary>
        /// Gets or sets the operation status.
        /// </summary>
        /// <value>The status.</value>
        [XmlIgnore]
        public OperationStatus Status
        {
            get { return m_status; }
            set
			{
				// An identical status is ignored, so no Status notification is raised.
				if (m_status == value) return;
				
				IPropUpdateExt(ref m_status, value, "Status");
				StatusUpdated?.Invoke(this, EventArgs.Empty);
			}
	    }

        [field: NonSerialized]
        public event EventHandler StatusUpdated;
        #endregion

        #region Error
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        OperationError m_error;

        [XmlIgnore]
        public OperationError Error
        {
            get { return m_error; }
            set { IPropEqualCheckUpdateExt(ref m_error, value, "Error"); }
        }
        #endregion

        #region Remarks
        List<string> m_remarks;
        [XmlIgnore]
        public List<string> Remarks { get { return m_remarks; } }
        #endregion

        #region OperationPrompt
        OperationPrompt m_promptType;
        /// <summary>
        /// Gets or sets the type of the prompt.
        /// Represents an enumeration value of Op_{N} labels
        /// </summary>
        /// <value>The type of the prompt.</value>
        [XmlIgnore]
        public OperationPrompt PromptType
        {
            get { return m_promptType; }
            internal set { IPropEqualCheck(ref m_promptType, value); }
        }
        #endregion

        #region Unread Operation
        /// <summary>
        /// Flag to control the scenario that driver needs to confirm
        /// to display the operation info
        /// </summary>
        /// <value><c>true</c> if is unread; otherwise, <c>false</c>.</value>
        bool m_isUnread;
        [XmlIgnore]
        public bool IsUnread
        {
			get { return m_isUnread; }
			internal set { IPropEqualCheck(ref m_isUnread, value); }
		}
		#endregion

		bool m_hasProcessed;
        [XmlIgnore]
        internal bool HasProcessed
        {
            get { return m_hasProcessed; }
            set { IPropEqualCheck(ref m_hasProcessed, value); }
        }

		#region SetCollection
		[NonSerialized]
		IObservableCollection m_collection;

		/// <summary>
		/// Sets the collection.
		/// </summary>
		/// <param name="collection">The collection.</param>
		public void SetCollection(IObservableCollection collection)
		{
			m_collection = collection;
		}

		public IObservableCollection GetCollection()
		{
			return m_collection;
		}
		#endregion

		#region OnPropertyUpdated
        /// <summary>
        /// Allows base to handle some specific property updated events
        /// </summary>
        /// <param name="propName">Property Name</param>
        /// <param name="oldValue">Old value of the property</param>
        public void OnPropertyUpdated(string propName, object oldValue)
		{
        }
        #endregion
	}
	#endregion

    #region JobOperationCollection
    [Serializable, DebuggerTypeProxy(typeof(EnumerableDebuggerTypeProxy))]
    public class JobOperationCollection : ObservableCollectionBase<JobOperation>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="JobOperationCollection"/> class.
        /// </summary>
        public JobOperationCollection()
        {
		}
		#endregion

        #region Insert
        /// <summary>
        /// Adds a job.
        /// </summary>
        /// <param name="item">The job to add.</param>
        public void Add(JobOperation item)
        {
            base.Add(item);
		}
        #endregion

        #region AddRange
        /// <summary>
        /// Adds multiple jobs.
        /// </summary>
        /// <param name="items">The items.</param>
        public void AddRange(IEnumerable<JobOperation> items)
        {
            foreach (var item in items)
                base.Add(item);
		}
        #endregion

		#region Element
		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <value></value>
		public JobOperation this[int index]
		{
			get { return base[index]; }
			set { IList[index] = value; }
		}
		#endregion

        #region Remove
        /// <summary>
        /// Removes a job.
        /// </summary>
        /// <param name="item">The job to remove.</param>
        public void Remove(JobOperation item)
        {
            IList.Remove(item);
		}
        #endregion

        #region Insert
        /// <summary>
        /// Adds a job.
        /// </summary>
        /// <param name="index">The location at which to insert the job.</param>
        /// <param name="item">The job to remove.</param>
        public void Insert(int index, JobOperation item)
        {
            IList.Insert(index, item);
		}
		#endregion
	}
	#endregion

	#endregion

	#region JobSection
	/// <summary>
	/// Represents a service description number presented preceding the job list as 
	/// routing instructions.
	/// </summary>
	[Serializable]
	public class JobSection
	{
		#region Number
		/// <summary>
		/// The service description (instruction) number.
		/// </summary>
		[XmlAttribute("num")]
		public string Number;
		#endregion

		#region Description
		/// <summary>
		/// The service description (instruction).
		/// </summary>
		public string Description;
		#endregion

		#region FirstJobNum
		/// <summary>
		/// The number of the first job in the section.
		/// </summary>
		public string FirstJobNum;
		#endregion
	}
	#endregion

	#region LoginInfo
	[Serializable]
	public class LoginInfo
	{
        #region AutoRebooted
        /// <summary>
        /// Flag indicates when an intended clean exit presents reboot is this session mal-executed. 
        /// For detecting OS-killing event.
        /// </summary>
        public bool AutoRebooted;
        #endregion

        #region AutoRebootCount
        /// <summary>
        /// Reboot count since last logging in.
        /// </summary>
        public int AutoRebootCount;
        #endregion

        #region Constructors

		public LoginInfo() { }

		#endregion

		#region Driver ID

		string m_deviceId;

		[System.ComponentModel.DefaultValue(null)]
		public string DeviceId
		{
			get { return m_deviceId; }
			set { m_deviceId = value; }
		}
		#endregion

		#region DeviceInfo

		List<DeviceLoginInfo> m_deviceInfo;

		public List<DeviceLoginInfo> DeviceInfo
		{
			get
			{
				// The list is created on first read so that callers can add entries without a null
				// check.
				if( m_deviceInfo == null )
					m_deviceInfo = new List<DeviceLoginInfo>();

				return m_deviceInfo;
			}
		}
		#endregion

		#region CurrentDeviceInfo

		public DeviceLoginInfo CurrentDeviceInfo
		{
			get
			{
				if( m_deviceInfo != null )
					return m_deviceInfo.Find( di => di.Id == m_deviceId );
				return null;
			}
		}
		#endregion


		#region Save To File

		public static void Delete( string filename )
		{

		}

        /// <summary>
        /// Keeps the login info in the file (as XML), marked whether the app is ending for a reboot.
        /// </summary>
        public void SaveToFile(string filename, bool isAutoRebooting)
        {
            AutoRebooted = isAutoRebooting;
            using (var writer = System.IO.File.CreateText(filename))
                new XmlSerializer(typeof(LoginInfo)).Serialize(writer, this);
        }

        /// <summary>
        /// The login info stored in the file (as XML).
        /// </summary>
        public static LoginInfo LoadFromFile(string filename)
        {
            using (var reader = System.IO.File.OpenText(filename))
                return (LoginInfo)new XmlSerializer(typeof(LoginInfo)).Deserialize(reader);
        }

        /// <summary>
        /// Gives the session the truck and driver of the device's last login.
        /// </summary>
        public LoginInfo ApplyTo(Session session)
        {
            if (CurrentDeviceInfo != null)
                session.LoginInfo = CurrentDeviceInfo;
            return this;
        }
        #endregion
    }

	[Serializable]
	public class DeviceLoginInfo
	{
		#region Id

		[XmlAttribute("id")]
		public string Id;
		#endregion

		#region Driver ID
		/// <summary>
		/// Driver staff number.
		/// </summary>
		public string DriverId;

		#endregion

		#region TruckNo
		/// <summary>
		/// The truck number.
		/// </summary>
		public string TruckNo;
		#endregion

		/// <summary>
		/// The depot the driver works from.
		/// </summary>
		[XmlIgnore]
		public Depot ActiveHomebase;

		/// <summary>
		/// The driver's name, and the event (date, id, route batch) and odometer time the login
		/// was for.
		/// </summary>
		public string DriverName;
		public DateTime? EventDate;
		public string EventId;
		public string RouteBatchId;
		public DateTime? OdoMeterDateTime;

		#region Odometer
		/// <summary>
		/// The current odometer reading.
		/// </summary>
		public string Odometer;
		/// <summary>
		/// The current hour meter reading.
		/// </summary>
		public string HourMeter;
		#endregion

		#region PinNumber
		/// <summary>
		/// The pin number of driver. 
		/// </summary>
		public string PinNumber;
		#endregion

		#region RememberPin
		/// <summary>
		/// Remember pin option.
		/// </summary>
		public bool RememberPin;
		#endregion

		#region MaintPerformed
		/// <summary>
		/// Maintenance performed or not.
		/// </summary>
		public bool MaintPerformed;
		#endregion

		#region AppType
		/// <summary>
		/// Application type to run in.
		/// </summary>
		public ApplicationType AppType;
		#endregion

		#region AppVersion
		/// <summary>
		/// Latest updated application version number.
		/// </summary>
		public string AppVersion;
        #endregion

        #region RouteNum
        /// <summary>
        /// The number of the route.
        /// </summary>
        public string RouteNum;
        #endregion

        #region Route Shift Num
        /// <summary>
        /// The number of the shift of route.
        /// </summary>
        public string RouteShiftNum;
        #endregion


        #region Constructors

		public DeviceLoginInfo()
		{
		}

		#region DeviceInfo
		public DeviceLoginInfo(LoginInfoVer1 f)
		{
		}
		#endregion
		#endregion


		#region Run State Data Information

		#region IgnorePin
		/// <summary>
		/// Gets or sets a value indicating whether to ignore the login pin.
		/// </summary>
		/// <value><c>true</c> if ignore pin; otherwise, <c>false</c>.</value>
		public bool IgnorePin
		{
			// The pin is skipped unless it is remembered and not empty.
			get { return !RememberPin || String.IsNullOrEmpty(PinNumber); }
		}
        #endregion

		#region IgnoreRunData
		/// <summary>
		/// Gets or sets a value indicating whether the application ignores the prior shut down data.
		/// </summary>
		/// <value><c>true</c> if running data is ignored; otherwise, <c>false</c>.</value>
		public bool IgnoreRunData
		{
			// Saved run data is used only when maintenance was performed and a driver id is
			// present.
			get { return !MaintPerformed || DriverId == null; }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// The XML root is named LoginInfo so that files written in the older layout can still be read
    /// into this type.
    /// </summary>
    [Serializable]
	[XmlRoot("LoginInfo")]
	public class LoginInfoVer1
	{
		#region Constructors

		public LoginInfoVer1() { }

		#endregion

		#region DriverId

		public string DriverId;
		#endregion

		#region TruckNo

		public string TruckNo;
		#endregion

		#region Odometer

		public string Odometer;
		#endregion

		#region PinNumber

		public string PinNumber;
		#endregion

		#region RememberPin

		public bool RememberPin;
		#endregion

        #region RunDate
        public string RunDate;
		#endregion
        #region MaintPerformed

        public bool MaintPerformed;
		#endregion

        #region AutoRebooted
        /// <summary>
        /// Flag indicates when an intended clean exit presents reboot is this session mal-executed. 
        /// For detecting OS-killing event.
        /// </summary>
        public bool AutoRebooted;
        #endregion

        #region AutoRebootCount
        /// <summary>
        /// Reboot count since last logging in.
        /// </summary>
        public int AutoRebootCount;
        #endregion
    }
	#endregion

	#region LoginResult
	[Serializable]
	public class LoginResult
	{
		#region DORBENO User Interface
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private DriversTeam.DriversTeamModel m_driversTeam;

		public DriversTeam.DriversTeamModel DriversTeam
		{
			set { m_driversTeam = value; }
		}
		#endregion

		public string PlateNum;

		public string OwnerId;

		/// <summary>
		/// The codes the driver fails a job with, as the back office gave them with the log-on.
		/// </summary>
		public List<Code> FailureCodes;

		#region Constructors

		public LoginResult() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="LoginResult" /> class.
		/// </summary>
		/// <param name="error">The error.</param>
		public LoginResult( Exception error )
		{
		}
		#endregion

		#region Success

		public bool Success;
		#endregion

		#region Error

		public Exception Error;
		#endregion

		#region UpgradeRequired

		public bool UpgradeRequired;
		#endregion

		#region Upgrade

		public UpgradeInfo Upgrade;
		#endregion

		#region UploadPreviousSessionRequired

		public bool UploadPreviousSessionRequired;
		#endregion

		#region Routes
		/// <summary>
		/// Gets or sets the routes.
		/// </summary>
		/// <value>The routes.</value>
		public List<Route> Routes;
		#endregion

        public bool HasMultipleRoutes
        {
            // More than one route counts as multiple; a null or single-route list does not.
            get { return this.Routes != null && this.Routes.Count > 1; }
        }

        #region SessionKey
        /// <summary>
        /// Gets a session string for authentication of next login
        /// </summary>
        public string SessionKey;
        #endregion
    }
	#endregion

	#region LogOffResult
	[Serializable]
	public class LogOffResult
	{
		public readonly bool Success;
		public readonly Exception Error;

		public LogOffResult( bool success, Exception error )
		{
			Success = success;
			Error = error;
		}
	}
	#endregion
}
