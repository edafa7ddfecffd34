/*
 * Keeps the vehicle's defect list and its predefined defect codes, and forwards each new defect to
 * the session's DAL.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Dalvaria.WasteOnBoard.Model
{
    [Serializable]
    public class VehicleDefects
    {
        /// <summary>
        /// Not serialized, so a deserialized instance has no session and AddDefectItem only stores
        /// items locally until the internal Session setter is used again.
        /// </summary>
        [NonSerialized]
        private Session m_session;

        private readonly List<Code> m_predefinedCodes = new List<Code>();

        private readonly List<VehicleDefectItem> m_defectItems = new List<VehicleDefectItem>();

        public VehicleDefects(Session session)
        {
            Session = session;
        }

        internal Session Session
        {
            set
            {
                m_session = value;
            }
        }

        public List<Code> PredefinedCodes
        {
            get
            {
                // The live list is returned, so callers add or remove codes on it directly.
                return m_predefinedCodes;
            }
        }

        public ReadOnlyCollection<VehicleDefectItem> DefectItems
        {
            get
            {
                // A read-only wrapper over the live list, so it also shows items added later.
                return m_defectItems.AsReadOnly();
            }
        }

        /// <summary>
        /// The defect is the vehicle's from now on and goes to the back office through the
        /// session's DAL.
        /// </summary>
        public void AddDefectItem(VehicleDefectItem item)
        {
            m_defectItems.Add(item);
            if (m_session != null)
                m_session.SessionDal.AddVehicleDefect(item);
        }
    }
}
