/*
 * Registers the inherited delegate as "AppDelegateIPhone", the name Main selects on phones.
 */
using Foundation;

namespace sellaLinRegular
{
    [Register("AppDelegateIPhone")]
    public class AppDelegateIPhone: WasteOnBoard.AppDelegateIPhone
    {

    }
}
