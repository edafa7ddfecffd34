/*
 * Regular job that adds to Job the bin count and property codes with their texts, and the bins'
 * serial numbers; it only holds data.
 */
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.BinContent;
using Dalvaria.WasteOnBoard.Model.BinTracking;
using Dalvaria.WasteOnBoard.Model.Config;

namespace Dalvaria.WasteOnBoard.Model.Regular
{
	[System.Serializable]
	public class RegularJob : Job
	{
		public RegularJob()
		{
		}

		public System.Collections.Generic.List<string> BinSerialNumbers
		{
			get
			{
				return m_binSerialNumbers;
			}
		}

		/// <summary>
		/// Each code field is followed by a field for its text.
		/// </summary>
		public string BinCountCode;
		public string BinCountText;
		public string BinPropCode;
		public string BinPropText;
		private System.Collections.Generic.List<string> m_binSerialNumbers;
	}
}
