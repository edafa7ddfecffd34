using System;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;

namespace WasteOnBoard.DORBENO.Container
{
	/// <summary>
	/// Takes an exchange, asked for from its header, to the next step: the removal of its container
	/// (its start time) or its completion (its end time), reports the time to the session and tells
	/// the caller.
	/// </summary>
	public class ExchangeContainerController
	{
		public ExchangeContainerController(ContainerExchangeDetailHeader header, ContainerExchange exchange, ContainerRegistrationHeader.VesselStatus status, Action onExchangeChanged)
		{
			switch (status)
			{
				case ContainerRegistrationHeader.VesselStatus.RemovalOfContainer:
					exchange.StartTime = DateTime.Now;
					header.Session.RegisterStartTimeForExchange(exchange);
					exchange.Status = ContainerRegistrationHeader.VesselStatus.RemovalCompleted;
					break;
				case ContainerRegistrationHeader.VesselStatus.Completed:
					exchange.EndTime = DateTime.Now;
					header.Session.RegisterEndTimeForExhange(exchange);
					exchange.Status = ContainerRegistrationHeader.VesselStatus.Completed;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(status));
			}
			onExchangeChanged?.Invoke();
		}
	}
}
