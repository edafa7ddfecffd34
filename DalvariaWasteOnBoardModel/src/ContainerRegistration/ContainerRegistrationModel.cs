/*
 * Registers delivery and pickup of containers for one job as a request and a later reply.
 * DeliverContainer and PickUpContainer check the number, then raise BackEndActionStarted and a
 * Delivering or PickingUp request event. The handler answers through OnContainerDelivered or
 * OnContainerPickedUp, which raise BackEndActionStopped and then the Delivered or PickedUp result.
 * A number refused without an error type is remembered, so sending that same number again is
 * flagged AfterReject. A successful pickup marks the matching container in the job's Extra list as
 * picked up and processed. The events are not serialized, so a restored model starts with no
 * handlers.
 */
namespace Dalvaria.WasteOnBoard.Model.ContainerRegistration
{
	#region Using Directives

	using System;

    #endregion

    #region Container's info

    [Serializable]
    public class ContainerRegistrationModel
	{
		#region Instance Fields

		/// <summary>
		/// The job whose Extra container list the pickup and list methods read and edit; the
		/// set-only Job property can replace it after construction.
		/// </summary>
		Job _job;

		#endregion

		#region Constructors and Destructors

		#region Контсруктор пропперти модель

		/// <summary>
		/// Initializes a new instance of the <see cref="ContainerRegistrationModel"/> class. 
		/// Конструктор класса
		/// </summary>
		/// <param name="job">
		/// Принимаемый обект класса Job
		/// </param>
		public ContainerRegistrationModel(Job job)
		{
			_job = job;
		}
		#endregion

		#endregion

		#region Public Properties

		public Job Job { set { _job = value; } }

		/// <summary>
		/// The number of that kind refused: confirmed again, it is sent as a retry after the
		/// refusal.
		/// </summary>
		string _deliveryRefused, _pickupRefused;

        /// <summary>
        /// Set only by a successful pickup reply; a failed reply keeps the number from the last
        /// success.
        /// </summary>
        public string OldContainerNumberPickup { get; private set; }

        public string OldContainerNumberDelivery { get; private set; }

        #endregion

        #region Events
        [field: NonSerialized]
        public event EventHandler<BackEndActionStartedEventArgs> BackEndActionStarted;
		[field: NonSerialized]
		public event EventHandler BackEndActionStopped;

		[field: NonSerialized]
		public event EventHandler<ContainerRegisteringEventArgs> ContainerDelivering;
		[field: NonSerialized]
		public event EventHandler<ContainerRegisteredEventArgs> ContainerDelivered;

		[field: NonSerialized]
		public event EventHandler<ContainerRegisteringEventArgs> ContainerPickingUp;
		[field: NonSerialized]
		public event EventHandler<ContainerRegisteredEventArgs> ContainerPickedUp;
		#endregion

		#region Public Methods
		#region ContainerDelivery
		public void DeliverContainer(string containerNumber)
		{
			// Blank input never reaches the back end: it is answered at once as an Empty error,
			// and because that error type is not null it also clears _deliveryRefused.
			if (string.IsNullOrWhiteSpace(containerNumber))
			{
				OnContainerDelivered(false, containerNumber, ContainerRegistrationErrorType.Empty);
				return;
			}
			BackEndActionStarted?.Invoke(this, new BackEndActionStartedEventArgs("Delivering container " + containerNumber));
			// Example: "C12" refused with a null error type leaves _deliveryRefused at "C12";
			// delivering "C12" again sends AfterReject, while any other number sends FirstTime.
			ContainerDelivering?.Invoke(this, new ContainerRegisteringEventArgs(_job, containerNumber, ContainerPickupType.Delivery,
				_deliveryRefused == containerNumber ? AfterReject.AfterReject : AfterReject.FirstTime));
		}

		public void OnContainerDelivered(
			bool result,
			string containerNumber,
			ContainerRegistrationErrorType? errorType)
		{
			// Only a failure without an error type counts as a refusal; a success or a typed error
			// clears the remembered number.
			_deliveryRefused = !result && errorType == null ? containerNumber : null;
			if (result)
				OldContainerNumberDelivery = containerNumber;
			// The stop event comes before the result, so listeners see the back-end action end
			// before they get the outcome.
			BackEndActionStopped?.Invoke(this, EventArgs.Empty);
			ContainerDelivered?.Invoke(this, new ContainerRegisteredEventArgs(result, containerNumber, errorType));
		}
		#endregion

		public void PickUpContainer(bool addedManually, bool confirm, string containerNumber)
		{
			// An unconfirmed pickup is dropped with no event at all.
			if (!confirm)
				return;
			if (string.IsNullOrWhiteSpace(containerNumber))
			{
				OnContainerPickedUp(false, containerNumber, ContainerRegistrationErrorType.Empty);
				return;
			}
			// A manually entered number not yet in Extra is added first, so the reply can find and
			// mark it; when the job has no Extra, nothing is added.
			if (addedManually && _job.Extra != null && !_job.Extra.Containers.Exists(c => c.ContainerNumber == containerNumber))
				AddContainer(new Container { ContainerNumber = containerNumber });
			BackEndActionStarted?.Invoke(this, new BackEndActionStartedEventArgs("Picking up container " + containerNumber));
			ContainerPickingUp?.Invoke(this, new ContainerRegisteringEventArgs(_job, containerNumber, ContainerPickupType.Pickup,
				_pickupRefused == containerNumber ? AfterReject.AfterReject : AfterReject.FirstTime));
		}

		public void OnContainerPickedUp(
			bool result,
			string containerNumber,
			ContainerRegistrationErrorType? errorType)
		{
			_pickupRefused = !result && errorType == null ? containerNumber : null;
			if (result)
			{
				OldContainerNumberPickup = containerNumber;
				// Find takes the first container with that number; with no match, or no Extra, the
				// list stays as it was.
				var container = _job.Extra == null ? null : _job.Extra.Containers.Find(c => c.ContainerNumber == containerNumber);
				if (container != null)
				{
					container.PickupType = ContainerPickupType.Pickup;
					container.IsProccesed = true;
				}
			}
			BackEndActionStopped?.Invoke(this, EventArgs.Empty);
			ContainerPickedUp?.Invoke(this, new ContainerRegisteredEventArgs(result, containerNumber, errorType));
		}

		#region Container List Updates

		/// <summary>
		/// The job's containers to pick up.
		/// </summary>
		public void RemoveContainer(Container container)
		{
			// Both list updates do nothing when the job has no Extra.
			if (_job.Extra != null)
				_job.Extra.Containers.Remove(container);
		}

		public void AddContainer(Container container)
		{
			if (_job.Extra != null)
				_job.Extra.Containers.Add(container);
		}
		#endregion

		#endregion
	}

    #endregion
}
