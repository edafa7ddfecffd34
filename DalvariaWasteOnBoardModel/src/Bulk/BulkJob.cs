/*
 * Bulk job that adds to Job the bins to deliver to and take from a customer, the bin contents, the
 * service types and the bin tracking mode; it only holds data and can be serialized.
 */
using Dalvaria.WasteOnBoard.Model.BinContent;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.Config;

namespace Dalvaria.WasteOnBoard.Model.Bulk
{
	[System.Serializable]
	public class BulkJob : Job
	{
		public BulkJob()
		{
		}

		public System.Collections.Generic.List<ContentItem> BinContents
		{
			get
			{
				return m_binContents;
			}
		}

		public BulkServiceTypes BulkServiceTypes
		{
			get;
			set;
		}

		public BinDeliveryRemovalItem BinDeliveryItem
		{
			get;
			set;
		}

		public BinDeliveryRemovalItem BinRemovalItem
		{
			get;
			set;
		}

		public System.Collections.Generic.List<BinItem> BinDeliveredToCustomer
		{
			get
			{
				return m_binDeliveredToCustomer;
			}
		}

		public System.Collections.Generic.List<BinItem> BinRemovedFromCustomer
		{
			get
			{
				return m_binRemovedFromCustomer;
			}
		}

		public bool BinDeliveryRequired
		{
			get;
		}

		public bool BinRemovalRequired
		{
			get;
		}

		public BulkBinTrackingMode BinTrackingMode
		{
			get;
			set;
		}

		private System.Collections.Generic.List<ContentItem> m_binContents;
		/// <summary>
		/// This list and the removal list below are made with the job and have only getters, so
		/// callers fill them in place and never replace them.
		/// </summary>
		private System.Collections.Generic.List<BinItem> m_binDeliveredToCustomer = new System.Collections.Generic.List<BinItem>();
		private System.Collections.Generic.List<BinItem> m_binRemovedFromCustomer = new System.Collections.Generic.List<BinItem>();
	}
}
