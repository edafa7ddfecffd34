/*
 * Contract for showing an alert with a title, a message and a button text.
 */
namespace WasteOnBoard.Interfaces
{
    public interface IAlert
    {
        void ShowAlert(string title, string message, string ok);
    }
}
