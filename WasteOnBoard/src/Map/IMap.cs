/*
 * Contract for a map that holds a GPS track and settings and is told when a job is selected or
 * opened.
 */
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.GpsTrack;

namespace WasteOnBoard.Map
{
    public interface IMap
    {
        Track GpsTrack { get; set; }
        MapSettings MapSettings { get; }
        void OnJobSelected(Job job);
        void OnSwitchToJobDetail(Job job);
    }
}
