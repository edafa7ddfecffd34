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

		public string Notes
		{
			get { return m_notes; }
			set
			{
				m_notes = value;

			}
		}

		BinMovementCollection m_movements;

		public BinMovement LastMovement
		{get
			{
				return m_movements.Count > 0? m_movements[m_movements.Count - 1]: null;
			}
		}

		public BinMovementCollection Movements
		{get
			{
				return m_movements;
			}
		}

		/// <summary>
		/// Takes its fields from the record's properties. The movements collection must not be
		/// null, because LastMovement reads it.
		/// </summary>
		public BinItem (BinMovement record)
		{
			//Update properties with the last record
			UpdateWith(record);
		}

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
                m_movements = new BinMovementCollection(source.Movements);
			}
		}
	}
}
