using System;
using System.Diagnostics;
using Dalvaria.WasteOnBoard.Model.Location;

namespace Dalvaria.WasteOnBoard.Model.BinTracking
{
	///<summary>
	///Describes a physical Bin
	///</summary>
	[Serializable]
	public partial class BinItem
	{
		public string SerialNum
		{
			get { return serialNum; }
			set { serialNum = value; }
		}

		public string BinTypeId
		{
			get { return binTypeId; }
			set { binTypeId = value; }
		}

		/// <summary>
		/// A bin with no movements counts as on board.
		/// </summary>
		public bool IsOnBoard
		{
			get { return LastMovement == null || LastMovement.IsOnBoard; }
		}

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string serialNum;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string binTypeId;

		string m_notes;

		/// <summary>
		/// The job the bin was added to.
		/// </summary>
		public string AllocatedJobNumber { get; set; }

		/// <summary>
		/// The service the bin is handled with in its bulk job (delivery, relocate...).
		/// </summary>
		public Bulk.BulkServiceTypes Type { get; set; }

		/// <summary>
		/// Where a delivered bin is to be left, and notes for the driver about it.
		/// </summary>
		public BinDeliveryRemovalItem DestinationLocation { get; set; }

		public string DestinationLocationNotes { get; set; }

		public string Notes
		{
			get { return m_notes; }
			set
			{
				m_notes = value;

			}
		}

		/// <summary>
		/// What is being done with the bin on the current screen.
		/// </summary>
		public enum Actions
		{
			Default,
			Add,
			AddToJob,
			RemoveFromJob,
			Queue,
			Swap,
			PartialEmpty,
			EmptyMerge
		}

		public enum ContainerSizes
		{
			Unknown,
			BeverageCarton,
			SmallBin,
			LargeBin,
			SmallDumpster,
			LargeDumpster
		}

		public Actions Action { get; set; }

		public ContainerSizes ContainerSize { get; set; }

		/// <summary>
		/// The bin needs the driver's attention (shown with a warning icon).
		/// </summary>
		public bool IsWarning { get; set; }

		BinMovementCollection m_movements;

		public BinMovement LastMovement
		{get
			{
				// The movements hold the newest first.
				return m_movements.Count > 0? m_movements[0]: null;
			}
		}

		public BinMovementCollection Movements
		{get
			{
				return m_movements;
			}
		}

		/// <summary>
		/// A bin first seen through a movement record. The movements collection must not be null,
		/// because LastMovement reads it.
		/// </summary>
		public BinItem (BinMovement record)
		{
			//Start the movements with the record
			m_movements = new BinMovementCollection();
			m_movements.Add(record);
		}

		BinItem()
		{
			m_movements = new BinMovementCollection();
		}

		/// <summary>
		/// A temporary bin for a scanned serial number that no saved bin has; it has no movements
		/// until one is recorded.
		/// </summary>
		public static BinItem Create(string serialNum)
		{
			return new BinItem { SerialNum = serialNum, isTemp = true };
		}

		public bool isTemp { get; set; }

		///<summary>
		///Update this BinItem with another one
		///</summary>
		public void UpdateWith(BinItem source)
		{
			//Copy properties
			SerialNum = source.SerialNum;
			Notes = source.Notes;
			BinTypeId = source.BinTypeId;

			//Add record if necessary
			if (Movements != null && Movements.Count > 0)
			{
                foreach (var mvmt in source.Movements)
				{
                    if (!Movements.Contains(mvmt))
					{
                        Movements.Add(mvmt);
					}
				}
			}
			else
			{
				//Create new collection of records & add all
                m_movements = new BinMovementCollection();
                m_movements.AddRange(source.Movements);
			}
		}
	}
}
