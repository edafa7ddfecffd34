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
    		IsSucces = isSucces;
    		AtHomeBase = atHomeBase;
    	}

    	public bool IsSucces
    	{ 
      		get; private set;
    	}

    	public bool AtHomeBase
    	{
      		get; private set;
    	}

    	/// <summary>The team break, with the back office's error if it was refused.</summary>
    	public TeamBreak TeamBreak { get; set; }
	}
}
