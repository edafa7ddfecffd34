namespace Dalvaria.WasteOnBoard.Util.WeighingDevice
{
    /// <summary>
    /// Scale models supported by the weighing code.
    /// </summary>
    public enum ScaleType
    {
        LoadRite920,
        VwsM350S,
        DigiSensMetiron,
        Elphinstone
    }

    /// <summary>
    /// Weight units a scale can report.
    /// </summary>
    public enum UnitOfMessure
    {
        Kg,
        Lb,
        Ton,
        Tonne
    }
} 

namespace Dalvaria.WasteOnBoard.Util.WeighingDevice
{
    /// <summary>
    /// What the scale is doing: OK while data arrives, Sleeping when it stopped, Error after a fault.
    /// </summary>
    public enum ScaleState
    {
        Unknown,
        OK,
        Sleeping,
        Error
    }

    /// <summary>
    /// A provider of weights from a scale that can carry several channels.
    /// </summary>
    public interface IWeightScaleDataProvider
    {
        int WeightScaleChannel { get; }

        bool DataReceivingStarted { get; }

        float Weight { get; }
    }
}
