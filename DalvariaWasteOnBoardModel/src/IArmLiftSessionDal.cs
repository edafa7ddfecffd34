namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// A session DAL that registers the truck's arm lifts with the back office; the session hands it
	/// each lift of the run, with the job in progress (null when none is).
	/// </summary>
	public interface IArmLiftSessionDal
	{
		void RegisterLift(Job job);
	}
}
