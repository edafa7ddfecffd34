/*
 * Carries one WasteDisposalInformation to a handler; it is fixed at construction and read-only
 * afterwards.
 */
namespace Dalvaria.WasteOnBoard.Model.WasteDisposal
{
	public class WasteDisposalEventArgs
	{
		#region Constructors and Destructors

		public WasteDisposalEventArgs(
			WasteDisposalInformation information)
		{
			Information = information;
		}

		#endregion

		#region Public Properties

		public WasteDisposalInformation Information { get; private set; }

		#endregion
	}
}
