using Dalvaria.WasteOnBoard.Util.Periphery;

namespace Dalvaria.WasteOnBoard.Util.ArmLift
{
    /// <summary>
    /// Kinds of lift sensor; Test is used for simulated input.
    /// </summary>
    public enum ArmLiftSensorType
    {
		GenV,
        Switch,
        Keyboard,
        Test
    }
    /// <summary>
    /// Counts lifts and reports the waste type for them.
    /// </summary>
    public interface IArmLiftSensor
    {
        int LiftCount
        {
            get;
        }

        /// <summary>
        /// Settable, so the current waste type can change between lifts.
        /// </summary>
        string WasteType
        {
            get;
            set;
        }

        string SensorType
        {
            get;
        }

        DataProvider Device
        {
            get;
        }
    }
}
