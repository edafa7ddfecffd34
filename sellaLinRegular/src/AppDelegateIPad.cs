/*
 * Exposes the inherited iPad delegate under the name Main requests on tablets, adding no behavior.
 */
using Foundation;

namespace sellaLinRegular
{
    [Register("AppDelegateIPad")]
    public class AppDelegateIPad : WasteOnBoard.AppDelegateIPad
    {
    }
}
