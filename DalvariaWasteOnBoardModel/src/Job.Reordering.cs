using System.Xml.Serialization;

namespace Dalvaria.WasteOnBoard.Model
{
	public partial class Job
	{
		/// <summary>
		/// True while the driver is moving the job in the job list; such a job counts in no badge.
		/// </summary>
		[XmlIgnore]
		public bool Reordering { get; set; }
	}
}
