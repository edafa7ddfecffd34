/*
 * Activity kinds: base, default, maintenance, repair, refuelling variants, break, driving, end.
 */
namespace Dalvaria.WasteOnBoard.Model.Activity
{
	public enum ActivityType
	{
		Base,
		Default,
		Maintenance,
		Repair,
		Refuel,
		RefuelVehicle,
		ColdEngineRefuelTruck,
		Break,
		Driving,
		End
	}
}
