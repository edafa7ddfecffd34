namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
    /// <summary>
    /// Implement this interface if you need to register events against the model that drives the
    /// card view. i.e. hook up event handlers in RegisterEvents() and un-hook them in UnRegisterEvents().
    /// </summary>
    public interface ICardViewEvents
    {
        /// <summary>
        /// Pair each RegisterEvents call with one UnRegisterEvents call, or model handlers stay
        /// attached or fire twice.
        /// </summary>
        void RegisterEvents();
        void UnRegisterEvents();
    }
}
