using System;
using System.Diagnostics;
using System.Linq;

namespace Dalvaria.WasteOnBoard.Model.ContainerRegistration
{
  [Serializable()]
  public partial class ContainerExchange
  {
    /// <summary>
    /// The backing fields are hidden from the debugger, so watch them through the class's members
    /// instead.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string mContainerOn;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string mContainerOff;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string mRejectDescription;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int? mOrderID;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int? mOrderLineID;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int? mRouteID;
    /// <summary>
    /// Stored as an int so an unknown code from the backend can be kept; it is compared with
    /// RejectReason values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int? mRejectReason;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime? mStartTime;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime? mEndTime;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime? mStartRegistrationTime;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime? mEndRegistrationTime;
    /// <summary>
    /// Set when the dispatcher rejected the registration; the rejected side (its job, container
    /// and pickup type) or both sides are kept for ForceContainerRegistration.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool mReject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Job mRejectedIndexJob;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string mRejectedContainer;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ContainerPickupType mContainerPickupType;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Job mDepositedJob;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string mDepositedContainer;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Job mSetupJob;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string mSetUpContainer;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool mNoScanContainer;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool mCreateEba;

    public ContainerExchange(){}

    /// <summary>
    /// The exchange of a container job: the container at the site (the job's) is deposited, a new
    /// one set up, both on the job's order line.
    /// </summary>
    public ContainerExchange(Job job)
    {
      mRouteID = job.RouteId;
      mOrderID = job.Extra == null ? (int?)null : job.Extra.JobSiteUniqueId;
      mOrderLineID = job.Extra == null ? (int?)null : job.Extra.JobUniqueId;
      mDepositedJob = mSetupJob = job;
      mDepositedContainer = job.ContainerNumber;
    }

    /// <summary>
    /// An exchange on a route, at its end point (the route's next client).
    /// </summary>
    public ContainerExchange(Route route)
    {
      mRouteID = route.RouteUniqueId;
    }

    #region Properties

    public string ContainerOn
    {
      set
      {
        mContainerOn = value;
      }
    }

    public string ContainerOff
    {
      set
      {
        mContainerOff = value;
      }
    }

    public string RejectDescription
    {
      get { return mRejectDescription; }
      set
      {
        mRejectDescription = value;
      }
    }

    public int? OrderId
    {
      get { return mOrderID; }
      set
      {
        mOrderID = value;
      }
    }

    public int? OrderLineId
    {
      get { return mOrderLineID; }
      set
      {
        mOrderLineID = value;
      }
    }

    public int? RouteId
    {
      get { return mRouteID; }
      set
      {
        mRouteID = value;
      }
    }

    /// <summary>
    /// Raw reject code; Reason and ForceContainerRegistration read it as a RejectReason.
    /// </summary>
    public int? RejectReason
    {
      get { return mRejectReason; }
      set
      {
        mRejectReason = value;
        mReject = value != null;
        if (value == null)
          return;
        // The refused side is kept to be registered again; both sides for any other code.
        mDepositedJob = mDepositedJob ?? mSetupJob;
        mSetupJob = mSetupJob ?? mDepositedJob;
        var deposited = value == (int)ContainerRegistration.RejectReason.DepositedContainer;
        mRejectedIndexJob = deposited ? mDepositedJob : mSetupJob;
        mRejectedContainer = deposited ? mDepositedContainer : mSetUpContainer;
        mContainerPickupType = deposited ? ContainerPickupType.Pickup : ContainerPickupType.Delivery;
      }
    }

    /// <summary>
    /// The back office refused the exchange (RejectReason says which side), until it is forced
    /// or checked again.
    /// </summary>
    public bool Rejected
    {
      get { return mReject; }
    }

    /// <summary>
    /// The odometer reading when the exchange started; null until it has started.
    /// </summary>
    public int? StartMeter { get; set; }

    /// <summary>
    /// What the exchange reports (an ExchageEventType), with its risk and state flags.
    /// </summary>
    public int? EventType { get; set; }

    public bool HasRisk { get; set; }

    public bool NoEnhancedStateChange { get; set; }

    /// <summary>
    /// Where the exchange stands; a new exchange is ready to report.
    /// </summary>
    public ContainerRegistrationHeader.VesselStatus Status { get; set; }

    public DateTime? EndTime
    {
      get { return mEndTime; }
      set
      {
        mEndTime = value;
      } 
    }

    /// <summary>
    /// The container put down at the site (registered as a pickup) and the one set up in its
    /// place (registered as a delivery).
    /// </summary>
    public string DepositedContainer
    {
      get { return mDepositedContainer; }
      set { mDepositedContainer = value; }
    }

    public string SetUpContainer
    {
      get { return mSetUpContainer; }
      set { mSetUpContainer = value; }
    }

    public DateTime? StartTime
    {
      get { return mStartTime; }
      set
      {
        mStartTime = value;
      }
    }


    public DateTime? StartRegistrationTime
    {
      get { return mStartRegistrationTime; }
      set
      {
        mStartRegistrationTime = value;
      }
    }

    /// <summary>
    /// When the back office took the exchange's containers; null until then.
    /// </summary>
    public DateTime? EndRegistrationTime
    {
      get { return mEndRegistrationTime; }
      set
      {
        mEndRegistrationTime = value;
      }
    }

    #endregion

    #region Methods
    /// <summary>
    /// Sends container registration again. After a rejection only the rejected side is repeated;
    /// otherwise the exchange is registered from the current job.
    /// </summary>
    public void ForceContainerRegistration(Session session)
    {
      if (mReject)
      {
        // A code with no matching case registers nothing.
        switch (mRejectReason)
        {
          case (int)ContainerRegistration.RejectReason.DepositedContainer:

            // A single rejected container is retried with the pickup type that was saved for it.
            session.RegisterContainer(mRejectedIndexJob,mRejectedContainer,mContainerPickupType,AfterReject.AfterReject);

            break;

          case (int)ContainerRegistration.RejectReason.SetupContainer:

            session.RegisterContainer(mRejectedIndexJob , mRejectedContainer, mContainerPickupType, AfterReject.AfterReject);

            break;

          // Both sides were rejected, so the deposited container is registered as a pickup and the
          // set-up container as a delivery.
          case (int)ContainerRegistration.RejectReason.All:
            
            session.RegisterContainer(mDepositedJob,mDepositedContainer,ContainerPickupType.Pickup,AfterReject.AfterReject);
            session.RegisterContainer(mSetupJob, mSetUpContainer , ContainerPickupType.Delivery , AfterReject.AfterReject);
            
            break;
          default:

            break;

        }
      }
      else
      {
        // At most 20 jobs are visited; the loop stops early when Move(1) returns no job. The
        // session's unfinished jobs are walked from the selected one on.
        var unfinished = session.Jobs.Where(j => j.JobStatus != JobStatus.Completed && j.JobStatus != JobStatus.Failed).ToList();
        for (int i = 0 ; i < 20 ; i++)
        {
          // The fields are refreshed before moving, so the job that is current on entry is
          // refreshed too.
          if (session.SelectedJob != null)
            session.Jobs.RaiseItemPropertyUpdatedEvent(new ItemPropertyUpdatedEventArgs(session.SelectedJob, null));
          Job nextJob = unfinished.ElementAtOrDefault(unfinished.IndexOf(session.SelectedJob) + 1);
          if (nextJob == null) break;
          session.SelectedJob = nextJob;
        }

        // Continues only when the exchange belongs to an order; it is registered on the job
        // that is current after the loop.
        if (mOrderID.HasValue && session.SelectedJob != null)
        {
          // Setup jobs are completed first so StartJob can start the exchange job.
          session.AutoCompleteContainerJobSetups();
          Job job = session.SelectedJob;
          session.StartJob(job);
          // Starts a reload on the job list, so observers get one Reloaded notice for
          // both registrations.
          session.Jobs.BeginReload();
          // The pickup is registered before the delivery, both as first attempts.
          session.RegisterContainer(job ,mDepositedContainer,ContainerPickupType.Pickup,AfterReject.FirstTime);
          session.RegisterContainer(job, mSetUpContainer , ContainerPickupType.Delivery, AfterReject.FirstTime);
          session.Jobs.EndReload();
        }
      }
    }

    /// <summary>
    /// Resets the reject state and the saved jobs and containers, so a later force treats the
    /// exchange as not rejected.
    /// </summary>
    private void ClearReason()
    {
      mReject = false;
      mDepositedJob = null;
      mDepositedContainer = null;
      mSetupJob = null;
      mSetUpContainer = null;
      mRejectedIndexJob = null;
      mRejectedContainer = null;
    }

    #endregion
  }
}
