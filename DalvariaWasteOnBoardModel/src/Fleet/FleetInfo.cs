/*
 * Holds the fleet's trucks in one TruckCollection, created empty by the constructor and not
 * replaced by this class.
 */
using System;


namespace Dalvaria.WasteOnBoard.Model.Fleet
{
    [Serializable]
    public class FleetInfo
    {
        private TruckCollection m_vehicles;


        public FleetInfo()
        {
            m_vehicles = new TruckCollection();
        }


        public TruckCollection Vehicles
        {
            get { return m_vehicles; }
        }
    }
}
