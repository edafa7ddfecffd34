/*
 * Event data naming the table section whose button was clicked, fixed at construction.
 */
using System;

namespace Dalvaria.WasteOnBoard.UILib.MyTableView
{
    public class SectionButtonClickedEventArgs : EventArgs
    {
	 	public SectionButtonClickedEventArgs(Section section)
	 	{
		 	Section = section;
	 	}
	 
	 	public Section Section { get; private set; }
    }
}
