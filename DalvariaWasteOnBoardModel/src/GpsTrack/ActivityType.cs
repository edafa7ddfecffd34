namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
    /// <summary>
    /// Empty must stay first so it keeps value 0, which is the default of an unset field.
    /// </summary>
    public enum ActivityType
    {
        //we should keep this null value when someone iterate through list of enum
        //becouse we will fallback here from the different places
        Empty,
        ArmLifted,
        Confirmed,
        Failed,
        StatusReport,
        DriverMessage,
        Tip,
        FuelStop,
        Depot,
        Stationary,
        Unknown,
        /// <summary>
        /// Points recorded while a job is worked.
        /// </summary>
        Job
    }
}
