using System;
using System.Diagnostics;


namespace Dalvaria.WasteOnBoard.Model.BinTracking
{
	[Serializable]
	public class BinMovement
	{
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private BinMovementAction m_action;
		private DateTime m_time;
		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private string m_jobNumber;
		private BinMovementLocation m_location;

		[DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
		private string m_locationId;

		private string m_notes;

		private bool m_dataHasSync;
		private bool m_allowEdit;

		public BinMovement(BinMovementAction action)
		{
			m_action = action;
		}


		public BinMovementAction Action
		{
			set { m_action = value; }
		}

		public DateTime Time
		{
			set { m_time = value; }
		}

		public string JobNumber
		{
			set { m_jobNumber = value; }
		}

		public BinMovementLocation Location
		{
			set { m_location = value; }
		}

		public string LocationId
		{
			set { m_locationId = value; }
		}

		public string Notes
		{
			set { m_notes = value; }
		}

		public bool DataHasSync
		{
			set { m_dataHasSync = value; }
		}

		public bool AllowEdit
		{
			set { m_allowEdit = value; }
		}
	}
}
