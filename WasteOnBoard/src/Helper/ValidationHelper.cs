using System.Linq;
using System.Text;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Helper
{
	/// <summary>
	/// Checks that a household job carries what its transport document needs: the processor (the
	/// waste flow number) and the material (the waste type). Each check gives an error text, empty
	/// when all is well.
	/// </summary>
	public static class ValidationHelper
	{
		public static string ValidateProcessor(Job job)
		{
			return string.IsNullOrEmpty(job.WasteFlowNumber) ? $"Opdracht {job.JobNumber}: geen verwerker (afvalstroomnummer) ingevuld.\n" : string.Empty;
		}

		public static string ValidateMaterial(Job job)
		{
			return string.IsNullOrEmpty(job.WasteType) ? $"Opdracht {job.JobNumber}: geen materiaal ingevuld.\n" : string.Empty;
		}

		/// <summary>
		/// Checks every completed job of the route.
		/// </summary>
		public static string ValidateRoute(Route route)
		{
			var errors = new StringBuilder();
			foreach (var job in route.Jobs.Where(j => j.JobStatus == JobStatus.Completed))
				errors.Append(ValidateProcessor(job)).Append(ValidateMaterial(job));
			return errors.ToString();
		}
	}
}
