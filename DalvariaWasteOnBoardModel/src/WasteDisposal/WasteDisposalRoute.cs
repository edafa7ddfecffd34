/*
 * Pairs a route with a selection flag; both start unset and can be changed freely.
 */
namespace Dalvaria.WasteOnBoard.Model.WasteDisposal
{
	#region Using Directives

	using System;

	#endregion

	[Serializable]
	public class WasteDisposalRoute
	{
		#region Constructors and Destructors

		public WasteDisposalRoute()
		{
		}

		#endregion

		#region Public Properties

		public Route Route { get; set; }

		public bool IsSelected { get; set; }

		#endregion
	}
}
