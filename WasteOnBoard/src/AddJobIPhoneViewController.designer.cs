using Foundation;

namespace WasteOnBoard
{
    [Register ("AddJobIPhoneViewController")]
    partial class AddJobIPhoneViewController
    {
    }
}
