using System;

namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Internal constructors, so only this assembly raises the event. The old value is optional.
	/// </summary>
	public class ItemPropertyUpdatedEventArgs: EventArgs
	{

    	internal ItemPropertyUpdatedEventArgs( IPropertyNotifier item, string propName,object oldValue)
    	{
    	}

    	internal ItemPropertyUpdatedEventArgs( IPropertyNotifier item, string propName)
    	{
    	}
	}
}
