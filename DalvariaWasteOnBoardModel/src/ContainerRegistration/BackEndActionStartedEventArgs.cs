/*
 * Event data carrying only a title string, fixed when the event is built.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.ContainerRegistration
{
	public class BackEndActionStartedEventArgs : EventArgs
	{
		public BackEndActionStartedEventArgs(string title)
		{
			Title = title;
		}

		public string Title
		{
    	get; private set;
		}
	}
}
