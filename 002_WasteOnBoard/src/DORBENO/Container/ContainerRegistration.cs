using System.Threading.Tasks;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.ContainerRegistration;

namespace WasteOnBoard.DORBENO.Container
{
	/// <summary>
	/// Registers a container exchange on the session's selected job: the deposited container as a
	/// pickup, the set-up one as a delivery.
	/// </summary>
	public class ContainerRegistration
	{
		public Task<bool> TryRegisterContainerExchange(Session session, string deposited, string setUp)
		{
			return Task.Run(() => {
				var job = session.SelectedJob;
				return job != null
					&& session.RegisterContainer(job, deposited, ContainerPickupType.Pickup, AfterReject.FirstTime)
					&& session.RegisterContainer(job, setUp, ContainerPickupType.Delivery, AfterReject.FirstTime);
			});
		}
	}
}
