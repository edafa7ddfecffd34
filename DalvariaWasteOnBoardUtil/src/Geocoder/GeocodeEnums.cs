namespace Dalvaria.WasteOnBoard.Util.Geocoder
{
    public enum PlaceFinderStatus
    {
        /// <summary>
        /// Lifecycle of a place search, from start to completion or error.
        /// </summary>
        Inited,
        Searching,
        Completed,
        ErrorOccured,
        NoResult,
        JustOneMatch,
        MultipleMatches
    }

    /// <summary>
    /// How widely a search is limited, from the narrowest area to global.
    /// </summary>
    public enum PlaceFinderRegion
    {
        Bounds,
        AdministrativeArea,
        Country,
        Global
    }
}
