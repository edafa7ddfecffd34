using System;

namespace Dalvaria.WasteOnBoard.Model.EBA
{
	[System.Serializable]
	public class EbaLocation : EbaParty
	{
		#region Properties

		/// <summary>
		/// Only party type with both a readable and writable property.
		/// </summary>
		public DateTime ReceiptDate {get; set;}

		#endregion
	}
}
