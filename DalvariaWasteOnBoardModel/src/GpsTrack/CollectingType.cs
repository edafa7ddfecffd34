namespace Dalvaria.WasteOnBoard.Model.GpsTrack
{
    /// <summary>
    /// None is 0, so an unset value means no collecting side.
    /// </summary>
    public enum CollectingType
    {
        None = 0,
        RightSide = 1,
        LeftSide = 2,
        BothSides = 3,
        SiteCollection = 4,
        /// <summary>
        /// Bins are being emptied into the truck.
        /// </summary>
        Collecting = 5,
        /// <summary>
        /// The truck is unloading at a disposal site.
        /// </summary>
        Dumping = 6
    }
}
