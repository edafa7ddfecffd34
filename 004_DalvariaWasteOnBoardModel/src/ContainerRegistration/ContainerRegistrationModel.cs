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
			
		}
		#endregion

		#endregion

		#region Public Properties

		/// <summary>
		/// Write-only, so the job can be replaced but not read back through this property.
		/// </summary>
		public Job Job { set { return; } }

        /// <summary>
        /// The setter is private, so only this model updates the previous pickup number.
        /// </summary>
        public string OldContainerNumberPickup { get; private set; }

        public string OldContainerNumberDelivery { get; private set; }

        #endregion

        #region Events
        /// <summary>
        /// The -ing events come with the delivery or pickup request, and the matching -ed events
        /// come with the outcome.
        /// </summary>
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
			
		}

		/// <summary>
		/// errorType is nullable; null means no error category was reported.
		/// </summary>
		public void OnContainerDelivered(
			bool result,
			string containerNumber,
			ContainerRegistrationErrorType? errorType)
		{
			return;
		}
		#endregion

		/// <summary>
		/// addedManually tells a number typed by the driver apart from one chosen from the list,
		/// and confirm carries the driver's confirmation.
		/// </summary>
		public void PickUpContainer(bool addedManually, bool confirm, string containerNumber)
		{
		}

		/// <summary>
		/// Takes the backend result of a pickup together with the container number it applies to.
		/// </summary>
		public void OnContainerPickedUp(
			bool result,
			string containerNumber,
			ContainerRegistrationErrorType? errorType)
		{
			return;
		}

		#region Container List Updates

		public void RemoveContainer(Container container)
		{
			return;
		}

		public void AddContainer(Container container)
		{
			return;
		}
		#endregion

		#endregion
	}

    #endregion
}
