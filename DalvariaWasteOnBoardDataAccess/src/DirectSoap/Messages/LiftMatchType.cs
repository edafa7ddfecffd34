/*
 * Ways a lift can be matched; Tag is zero and thus the default value.
 */
namespace Dalvaria.WasteOnBoard.DataAccess.DirectSoap.Messages
{
    public enum LiftMatchType
    {
        GPS = 1,
        Tag = 0,
        Manual = 2,
        NoMatch = 3,
    }
}
