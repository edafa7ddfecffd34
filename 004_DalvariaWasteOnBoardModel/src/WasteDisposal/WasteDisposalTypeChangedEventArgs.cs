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
    	}

    	public WasteDisposalType WasteDisposalType
    	{
      		get; private set;
    	}
	}
}
