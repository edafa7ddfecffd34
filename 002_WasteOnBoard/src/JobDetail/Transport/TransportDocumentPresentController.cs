using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.EBA;
using WasteOnBoard.RouteDetail;

namespace WasteOnBoard.JobDetail.Transport
{
	/// <summary>
	/// Shows a transport document for a job, or for a route's waste processor with the processor's pin.
	/// </summary>
	public class TransportDocumentPresentController : EbaDetailController
	{
		public TransportDocumentPresentController(EbaInfo info) : base(info)
		{
		}

		public Job CurrentJob { get; set; }

		public Session Session { get; set; }

		public bool IsWasteProcessor { get; set; }

		public BusinessPinAnnotation ProcessorPin { get; set; }
	}
}
