/*
 * Names the dialog types of the board computer in a nested enum, where Default is 0 and
 * HouseholdWaste is 100.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.Dorbeno
{
	[Serializable]
	public class BoardComputerDialog
	{
		#region Internal Classes

		public enum Type
		{
			
			Default = 0,
			HouseholdWaste = 100,

		}

		#endregion
	}
}
