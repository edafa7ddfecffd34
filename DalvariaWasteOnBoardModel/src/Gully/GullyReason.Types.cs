/*
 * Reasons that can be recorded for a gully, each with an SREnumDescription text, and a minimal
 * interface through which a type exposes one settable reason.
 */
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.Gully
{
	public enum GullyReasonType
	{
    [SREnumDescription("None")]
		None = 0,
    [SREnumDescription("Broken cover")]
   	BrokenCover = 1,
    [SREnumDescription("Car on gully")]
		CarOnGully = 2,
    [SREnumDescription("Root growth")]
		RootGrowth = 3,
    [SREnumDescription("No drain tap")]
		NoDrainTap = 4,
    [SREnumDescription("Concrete in pit")]
		ConcreteInPit = 5,
    [SREnumDescription("Abnormal dirt in gully")]
		AbnormalDirtInGully = 6,
    [SREnumDescription("Defective / blocked connection")]
		DefectiveOrBlockedConnection = 7,
    [SREnumDescription("Subsidence around gully")]
		SubsidenceAroundGully =8,
    [SREnumDescription("Flooding")]
		Flooding = 9,
    [SREnumDescription("Patrol check")]
		PatrolCheck = 10,
    /// <summary>
    /// Other sits at 99, apart from the run 0 to 10, so code must not assume the values are
    /// contiguous.
    /// </summary>
    [SREnumDescription("Other")]
		Other = 99
	}

	//Should be extendted in each project if more properties needed
	public interface IGullyReason
	{
		GullyReasonType Reason
		{
			get; set;
		}
	}
}
