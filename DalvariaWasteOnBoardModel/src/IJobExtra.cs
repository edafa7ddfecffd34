using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.EBA;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Extra job data used by disposal, EBA and container registration screens.
	/// </summary>
	public interface IJobExtra
	{
		int JobSiteSequence { get; }
		int JobUniqueId { get; }
		int JobSiteUniqueId { get; }
		/// <summary>
		/// Nullable so a job can exist before any address is linked.
		/// </summary>
		int? AddresId { get; set; }
		List<TipSite> TipSites { get; }
		List<Dalvaria.WasteOnBoard.Model.ContainerRegistration.Container> Containers { get; }
		EbaInfo EbaDocument { get; set; }
		LocationType InternalDisposal { get; set; }
		/// <summary>
		/// Null when the backend did not send an order count.
		/// </summary>
		int? NumberOrOrders { get; }
		/// <summary>
		/// When the work on the job actually started and ended (local time), and how long it took.
		/// </summary>
		DateTime ActualStartTime { get; set; }
		DateTime ActualEndTime { get; set; }
		TimeSpan ActualSpentTime { get; set; }
		/// <summary>
		/// Ties the extra data to the collection holding its job, as the job is tied.
		/// </summary>
		void SetCollection(IObservableCollection collection);
	}
}
