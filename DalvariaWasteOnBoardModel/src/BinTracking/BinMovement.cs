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
			get { return m_action; }
			set { m_action = value; }
		}

		public DateTime Time
		{
			get { return m_time; }
			set { m_time = value; }
		}

		public string JobNumber
		{
			get { return m_jobNumber; }
			set { m_jobNumber = value; }
		}

		public BinMovementLocation Location
		{
			get { return m_location; }
			set { m_location = value; }
		}

		public string LocationId
		{
			get { return m_locationId; }
			set { m_locationId = value; }
		}

		/// <summary>
		/// The back office's id of a recorded movement; null until it is recorded.
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// The bin type the bin is moved as, or the tip site it is dumped at.
		/// </summary>
		public Code Code { get; set; }

		/// <summary>
		/// The depot the bin is moved at.
		/// </summary>
		public Code Depot { get; set; }

		/// <summary>
		/// The movement says nothing yet: no bin type, tip site, depot or location.
		/// </summary>
		public bool CheckIfNoMeaningMovement
		{
			get { return Code == null && Depot == null && string.IsNullOrEmpty(m_locationId); }
		}

		/// <summary>
		/// A copy of a movement, to edit without changing the bin's history.
		/// </summary>
		public static BinMovement FromExisting(BinMovement movement)
		{
			return (BinMovement)movement.MemberwiseClone();
		}

		/// <summary>
		/// The first movement of a bin with no history: it is put on the truck now.
		/// </summary>
		public static BinMovement Create(BinItem bin)
		{
			return new BinMovement(BinMovementAction.PutOnTheTruck) { m_time = DateTime.Now, m_notes = bin.Notes };
		}

		/// <summary>
		/// Only putting the bin off the truck leaves it off board.
		/// </summary>
		public bool IsOnBoard
		{
			get { return m_action != BinMovementAction.PutOffTheTruck; }
		}

		static BinMovement Create(BinMovementAction action, BinMovementLocation location, string locationId, string jobNumber, DateTime time, string notes)
		{
			return new BinMovement(action) { m_location = location, m_locationId = locationId, m_jobNumber = jobNumber, m_time = time, m_notes = notes };
		}

		/// <summary>
		/// The bin is left at the place it was relocated to.
		/// </summary>
		public static BinMovement FinishRelocate(BinMovementLocation location, string locationId, string jobNumber, DateTime time)
		{
			return Create(BinMovementAction.PutOffTheTruck, location, locationId, jobNumber, time, null);
		}

		public static BinMovement LeaveBin(BinMovementLocation location, string locationId, string jobNumber, DateTime time, string notes = null)
		{
			return Create(BinMovementAction.PutOffTheTruck, location, locationId, jobNumber, time, notes);
		}

		/// <summary>
		/// The bin is emptied at a site, whose name goes into the notes.
		/// </summary>
		public static BinMovement RemoveFromBin(BinMovementLocation location, string locationId, string locationName, string jobNumber, DateTime time)
		{
			return Create(BinMovementAction.EmptyAtTipSite, location, locationId, jobNumber, time, locationName);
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
