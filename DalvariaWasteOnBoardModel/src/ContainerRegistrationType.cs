/*
 * Container registration kinds, from NoContainerRegistration (0) to ExchangePickupAndDelivery;
 * serializable.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model
{
	[Serializable]
	public enum ContainerRegistrationType
	{
		NoContainerRegistration,
		NotUsed,
		Delivery,
		PickUp,
		ExchangePickupAndDelivery,
	}
}
