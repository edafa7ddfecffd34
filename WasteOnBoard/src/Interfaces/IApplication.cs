/*
 * Contract for recording viewed screens and categorized events with a label and a value.
 */
namespace WasteOnBoard.Interfaces
{
    public interface IApplication
    {
        void TrackView(string viewName);
        void TrackEvent(string category, string action, string label, int value);
    }
}
