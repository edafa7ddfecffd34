using System;

namespace Dalvaria.WasteOnBoard.Model.WasteDisposal
{
	/// <summary>
	/// The new disposal type, read-only to handlers.
	/// </summary>
	public class WasteDisposalTypeChangedEventArgs : EventArgs
	{
    	public WasteDisposalTypeChangedEventArgs(WasteDisposalType wasteDisposalType)
    	{
    		WasteDisposalType = wasteDisposalType;
    	}

    	public WasteDisposalTypeChangedEventArgs(WasteDisposalType wasteDisposalType, int locationType)
    		: this(wasteDisposalType)
    	{
    		LocationType = locationType;
    	}

    	/// <summary>
    	/// The disposal location sent with the type: the home base location's id, or 1.
    	/// </summary>
    	public int LocationType
    	{
      		get; private set;
    	}

    	public WasteDisposalType WasteDisposalType
    	{
      		get; private set;
    	}
	}
}
