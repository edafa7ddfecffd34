using Foundation;

namespace WasteOnBoard.DORBENO.CKControllers
{
    /// <summary>
    /// Names of the notifications the DORBENO screens post to each other.
    /// </summary>
    public static class ControllerEvents
    {
        public static class Events
        {
            /// <summary>Posted on log off: the collection screens let go of what they show.</summary>
            public static readonly NSString DeleteCollect = new NSString("DeleteCollect");
            /// <summary>Posted when the screens in progress are deleted: the log-off screen lets go of itself.</summary>
            public static readonly NSString DeleteViewProgress = new NSString("DeleteViewProgress");
            /// <summary>Posted once the log-off is done.</summary>
            public static readonly NSString DeleteLogOff = new NSString("DeleteLogOff");
        }
    }
}
