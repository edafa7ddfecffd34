/*
 * Codes for a refused container exchange; ForceContainerRegistration re-registers the deposited
 * side on 1, the set-up side on 2, both on 0, and nothing on 3.
 */
using System;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.ContainerRegistration
{
	[Serializable]
	public enum RejectReason
	{
		[SREnumDescription("Both containers are not accepted")]
		All = 0,
		[SREnumDescription("Deposited container is not accepted")]
		DepositedContainer = 1,
		[SREnumDescription("Set up container is not accepted")]
		SetupContainer = 2,
		[SREnumDescription("Unknown reject code please container your dispatcher")]
		Unknown = 3
	}
}
