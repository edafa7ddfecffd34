using System;
using System.Threading.Tasks;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;

namespace WasteOnBoard.DORBENO.Container
{
	/// <summary>
	/// Registers a container exchange with the back office: it checks the deposited and set-up
	/// containers; an exchange it refused is forced. True when the exchange stands.
	/// </summary>
	public class ContainerRegistration
	{
		public Task<bool> TryRegisterContainerExchange(Session session, ContainerExchange exchange)
		{
			return Task.Run(() => {
				exchange.StartRegistrationTime = exchange.StartRegistrationTime ?? DateTime.Now;
				if (exchange.Rejected)
					session.ForceContainerExchange(exchange);
				else
					session.TryValidContainerExchange(exchange);
				if (!exchange.Rejected)
					exchange.EndRegistrationTime = DateTime.Now;
				return !exchange.Rejected;
			});
		}
	}
}
