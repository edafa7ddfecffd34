/*
 * Vehicle inspection check items, each carrying a display text through SREnumDescription and
 * numbered from 1.
 */
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.VIRForm
{
  public enum VirType
  {
    [SREnumDescription("Hydraulic oil level")]
    OilLevelHydraulic = 1,
    [SREnumDescription("Engine oil level")]
    OilLevelMotor = 2,
    [SREnumDescription("Tire pressure")]
    TirePressure = 3,
    [SREnumDescription("Brake fluid level")]
    BreakFluidLevel = 4,
    [SREnumDescription("Coolant liquid level")]
    CoolingLiquidLevel = 5,
    [SREnumDescription("Lighting")]
    Lighting = 6,
    [SREnumDescription("Emergency stop")]
    EmergencyStop = 7,
    [SREnumDescription("Back button")]
    BackButton = 8,
    /// <summary>
    /// Numbering skips 9, so the values do not form a contiguous range and cannot serve as array
    /// indexes.
    /// </summary>
    [SREnumDescription("Reversing signal")]
    BackupSignal = 10,
    [SREnumDescription("Flashing light")]
    FlashingLight = 11
  }
}
