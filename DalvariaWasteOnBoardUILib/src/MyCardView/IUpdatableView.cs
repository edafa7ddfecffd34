namespace Dalvaria.WasteOnBoard.UILib.MyCardView
{
    /// <summary>
    /// IUpdatableView is a simple interface that has a function/action that the parent
    /// view can call in order to redraw the view, changing its properties as required
    /// to match its model.
    /// </summary>
    public interface IUpdatableView
    {
        /// <summary>
        /// The parent may call this whenever the model changes, so it must be safe to repeat.
        /// </summary>
        void UpdateView();
    }
}
