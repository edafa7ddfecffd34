namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// The kind of work a job is, which decides the sections its detail screen shows.
	/// </summary>
	public enum JobCategory
	{
		General,
		PickupBin,
		PickupBinExtra,
		MixedPickupBin,
		Liquid
	}
}
