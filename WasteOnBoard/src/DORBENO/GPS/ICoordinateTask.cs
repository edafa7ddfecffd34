/*
 * Contract that gets an address string for a latitude and longitude, with or without result and
 * error callbacks.
 */
using System;
using System.Threading.Tasks;

namespace WasteOnBoard.DORBENO.GPS
{
    public interface ICoordinateTask
    {
        Task<string> GetAddress(double lat, double lng, Action<string> onFound, Action<string> onError);
        Task<string> GetAddress(double lat, double lng);
    }
}
