using System;
using System.Diagnostics;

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

    public ContainerExchange(){}

    public ContainerExchange(Job job)
    {
    }

    public ContainerExchange(Route route)
    {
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
      set
      {
        mRejectDescription = value;
      }
    }

    public int? OrderId
    {

      set
      {
        mOrderID = value;
      }
    }

    public int? OrderLineId
    {

      set
      {
        mOrderLineID = value;
      }
    }

    public int? RouteId
    {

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

      set
      {
        mRejectReason = value;
      }
    }

    public DateTime? EndTime
    {

      set
      {
        mEndTime = value;
      } 
    }

    public DateTime? StartTime
    {

      set
      {
        mStartTime = value;
      }
    }


    public DateTime? StartRegistrationTime
    {

      set
      {
        mStartRegistrationTime = value;
      }
    }

    public DateTime? EndRegistrationTime
    {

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
        // At most 20 jobs are visited; the loop stops early when Move(1) returns no job.
        for (int i = 0 ; i < 20 ; i++)
        {
          // The fields are refreshed before moving, so the job that is current on entry is
          // refreshed too.
          session.GlobalUnfinshedJobSite.Jobs.Current.JobGeneralInfo.RefreshFields();
          Job h = session.GlobalUnfinshedJobSite.Jobs.Move(1) as Job;
          if (h == null) break;
        }

        // Continues only when the job that is current after the loop has an order id.
        if (session.GlobalUnfinshedJobSite.Jobs.Current.JobGeneralInfo.OrderID.HasValue)
        {
          // Setup jobs are completed first so StartJob can start the exchange job.
          session.AutoCompleteContainerJobSetups();
          if (session.StartJob())
          {
            Job d = session.CurrentJobSite.Jobs.CurrentItem as Job;
            if (d != null)
            {
              // Starts a reload on the container list, so observers get one Reloaded notice for
              // both registrations.
              d.Containers.BeginReload();
              // The pickup is registered before the delivery, both as first attempts.
              session.RegisterContainer(d ,mDepositedContainer,ContainerPickupType.Pickup,AfterReject.FirstTime);
              session.RegisterContainer(d, mSetUpContainer , ContainerPickupType.Delivery, AfterReject.FirstTime);
            }
          }
           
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
