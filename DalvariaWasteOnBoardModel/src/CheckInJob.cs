using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// A job as a check-in card sees it: its site sequence and times are on Extra.
	/// </summary>
	public interface ICheckInJob
	{
		IJobExtra Extra { get; }
	}

	/// <summary>
	/// A material the customer hands over on a job.
	/// </summary>
	[System.Serializable]
	public class CustomerMaterial
	{
		public Material Material;
	}

	[System.Serializable]
	public class Material
	{
		public string Description;
	}

	public partial class Job : ICheckInJob
	{
		/// <summary>
		/// The materials the customer hands over on this job.
		/// </summary>
		public List<CustomerMaterial> CustomerMaterials = new List<CustomerMaterial>();

		/// <summary>
		/// True when another job on the same route is for the same customer.
		/// </summary>
		public bool IsCombinedJob;
	}
}
