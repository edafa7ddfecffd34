using System;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;
using Dalvaria.WasteOnBoard.Model.Location;
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace Dalvaria.WasteOnBoard.Model
{
	///<summary>
	///Describes a disposal log
	///</summary>
	[Serializable]
	public class TipRecord
	{
		/// <summary>
		/// Values are written through setters only; WeightNet follows from the weights in and out.
		/// </summary>
		private TipSiteWasteTypeUom _wasteTypeUom;
		public string WeightIn;
		public string WeightOut;
		public float WeightInFloat;
		public float WeightOutFloat;

		private float _weightNet;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private WasteDisposalType wasteDisposalType;
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string docketNum;

		public List<string> JobNumbers;

		/// <summary>The Id of the tip site the load went to; null until one is chosen.</summary>
		public int? TipSiteId;

		/// <summary>The unit of measure the weights were entered in.</summary>
		public string Uom;
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int routeNr;
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int odometer;
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool isInternalDisposal;
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string m_folluwUpNumber;

        /// <summary>
        /// The waste type passed in may be null; it is stored as given.
        /// </summary>
        public TipRecord(TipSiteWasteTypeUom wasteType)
		{
			WasteTypeUom = wasteType;
		}

		public TipSiteWasteTypeUom WasteTypeUom
		{
			get
			{
				return _wasteTypeUom;
			}
			set
			{
				_wasteTypeUom = value;
			}
		}
        
		/// <summary>
		/// The weight tipped: the difference between the weights in and out, as the disposal
		/// screen shows it.
		/// </summary>
		public float WeightNet
		{
			get
			{
				return Math.Abs(WeightInFloat - WeightOutFloat);
			}
		}
        
		public WasteDisposalType WasteDisposalType
		{
			get
			{
				return wasteDisposalType;
			}
			set
			{
				wasteDisposalType = value;
			}
		}

		public string DocketNum
		{
			get
			{
				return docketNum;
			}
			set
			{
				docketNum = value;
			}
		}
        
		public int RouteNr
		{
			get
			{
				return routeNr;
			}
			set
			{
                routeNr = value;
			}
		}
        
		public int Odometer
		{
			set
			{
				odometer = value;
			}
		}
        
		public bool InternalDisposal
		{
			get
			{
				return isInternalDisposal;
			}
			set
			{
				isInternalDisposal = value;
			}
		}

		/// <summary>
		/// The property name is kept as it stands; it sets the follow-up number.
		/// </summary>
		public string FolluwUpNumber
		{
			get
			{
				return this.m_folluwUpNumber;
			}
			set
			{
				this.m_folluwUpNumber = value;
			}
		}
    }
}
