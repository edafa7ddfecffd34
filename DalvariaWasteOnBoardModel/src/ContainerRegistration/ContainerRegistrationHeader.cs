namespace Dalvaria.WasteOnBoard.Model.ContainerRegistration
{
	/// <summary>
	/// Where a container exchange stands.
	/// </summary>
	public static class ContainerRegistrationHeader
	{
		/// <summary>
		/// An exchange is ready to report, then its container is removed (RemovalOfContainer until
		/// RemovalCompleted), then the new one is set up (Completed). OffBoard: a container placed
		/// at a site, off the truck.
		/// </summary>
		public enum VesselStatus
		{
			ReadyForReport,
			RemovalOfContainer,
			RemovalCompleted,
			Completed,
			OffBoard
		}
	}
}
