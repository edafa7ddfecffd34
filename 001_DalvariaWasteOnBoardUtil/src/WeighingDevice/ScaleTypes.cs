namespace Dalvaria.WasteOnBoard.Util.WeighingDevice
{
    /// <summary>
    /// Scale models supported by the weighing code.
    /// </summary>
    public enum ScaleType
    {
        LoadRite920,
        VwsM350S,
        DigiSensMetiron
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
