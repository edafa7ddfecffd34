using System;

namespace Dalvaria.WasteOnBoard.Model.DriversTeam
{
	/// <summary>
	/// Result of a team break request and where it happened.
	/// </summary>
	public class TeamBreakResultEventArgs : EventArgs
	{
    	public TeamBreakResultEventArgs(bool isSucces, bool atHomeBase)
    	{
    	}

    	public bool IsSucces
    	{ 
      		get; private set;
    	}

    	public bool AtHomeBase
    	{
      		get; private set;
    	}
	}
}
