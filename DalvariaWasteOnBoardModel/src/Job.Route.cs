using System;
using System.Xml.Serialization;

namespace Dalvaria.WasteOnBoard.Model
{
	public partial class Job
	{
		/// <summary>
		/// When the driver left the job on the route; null until then.
		/// </summary>
		[XmlIgnore]
		public DateTime? LeftTime { get; set; }

		/// <summary>
		/// Clears what the driver recorded on the job on an earlier start of its route.
		/// </summary>
		public void ClearSetupDetail()
		{
			LeftTime = null;
			ExtraWaste = 0;
			WeightInKg = 0;
		}
	}
}
