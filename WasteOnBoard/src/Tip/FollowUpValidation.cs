using System.Collections.Generic;
using System.Linq;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Tip
{
	/// <summary>
	/// A tip site's tip sheets (portions) are numbered one after another: a follow-up number is
	/// valid when it is the one after the highest number already recorded for that site.
	/// </summary>
	public class FollowUpValidation
	{
		public FollowUpValidation(string followUp, string tipSiteName, IEnumerable<TipRecord> records, out int previousPortion)
		{
			int number, used;
			previousPortion = records
				.Where(r => r.WasteTypeUom != null && r.WasteTypeUom.Site != null && r.WasteTypeUom.Site.Name == tipSiteName)
				.Select(r => int.TryParse(r.FolluwUpNumber, out used) ? used : 0)
				.DefaultIfEmpty(0).Max();
			IsValidFollowUp = int.TryParse(followUp, out number) && number == previousPortion + 1;
		}

		public bool IsValidFollowUp { get; private set; }
	}
}
