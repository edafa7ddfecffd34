using System;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// A household job whose waste is sucked from enclosed containers: its bins count as slower
	/// barrels, not as a stored enclosed bin.
	/// </summary>
	[Serializable]
	public class VacuumCardoboardEnclosedCollection : Job
	{
	}
}
