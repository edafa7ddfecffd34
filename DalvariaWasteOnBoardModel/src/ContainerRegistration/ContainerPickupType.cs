/*
 * Direction of a registered container: Pickup for a deposited one, Delivery for a set-up one,
 * Unknown at zero.
 */
using System;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.ContainerRegistration
{
	[Serializable]
	public enum ContainerPickupType
	{
		[SREnumDescription("The container was picked up  or delivered successfully")]
		Unknown,

		[SREnumDescription("The container was picked up successfully")]
		Pickup,

		[SREnumDescription("The container was delivered successfully")]
		Delivery
	}
}
