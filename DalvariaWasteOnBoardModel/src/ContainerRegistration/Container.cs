namespace Dalvaria.WasteOnBoard.Model.ContainerRegistration
{
	#region Using Directives

	using System;

    #endregion

    #region Container in list

    [Serializable]
    public class Container
    {
        #region Properties

        /// <summary>
        /// Nullable ids, so a container can exist without a link to an order or an order line.
        /// </summary>
        public int? OrderUniqueIdReference { get; set; }
        public int? OrderLineUniqueIdRef { get; set; }
        public int OrderNumber { get; set; }
        /// <summary>
        /// Raw action code; ActionType holds the typed pickup type.
        /// </summary>
        public int Action { get; set; }
        public string ContainerNumber { get; set; }
        /// <summary>
        /// Free text lines used for the container's menu display.
        /// </summary>
        public string MenuString1 { get; set; }
        public string MenuString2 { get; set; }
        public string MenuString3 { get; set; }

		/// <summary>
		/// Read-only and not stored, so it is not kept through serialization.
		/// </summary>
		public ContainerPickupType ActionType { get { return ContainerPickupType.Unknown; } }
		public int? SequenceNumber { get; set; }

		/// <summary>
		/// What the driver has done with the container so far; Unknown until it is picked up or
		/// delivered.
		/// </summary>
		public ContainerPickupType PickupType { get; set; }

        /// <summary>
        /// Set once the container has been handled, so it is not processed twice.
        /// </summary>
        public bool IsProccesed { get; set; }
        #endregion
    }

    #endregion
}
