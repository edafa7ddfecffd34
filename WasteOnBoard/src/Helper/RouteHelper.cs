/*
 * Declares RouteHelper, a public class whose only member is an empty constructor.
 */
namespace WasteOnBoard.Helper
{
    public class RouteHelper    
    {
        public RouteHelper()
        {
        }
    }
}
