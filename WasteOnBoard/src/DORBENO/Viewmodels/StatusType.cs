
/*
 * Declares five status kinds, in order from Warning to Update.
 */
namespace WasteOnBoard.DORBENO.Viewmodels
{
    public enum StatusType
    {
        Warning,
        Information,
        License,
        Error,
        Update
    }
}
