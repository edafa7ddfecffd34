/*
 * Event data for a change in whether waste disposal happens at the home base.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.WasteDisposal
{
	public class WasteDisposalAtHomeBaseChangedEventArgs : EventArgs
	{
		public WasteDisposalAtHomeBaseChangedEventArgs(bool wasteDisposalLocationIsHomeBase)
		{
		}

		public bool WasteDisposalAtHomebase
		{
    	get; private set;
		}
	}
}
