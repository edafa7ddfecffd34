/*
 * Event data naming an item and which of its properties changed, with the old value when one is
 * given; both constructors are internal to this assembly.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model
{
	public class ItemPropertyUpdatedEventArgs: EventArgs
	{

    	internal ItemPropertyUpdatedEventArgs( IPropertyNotifier item, string propName,object oldValue)
    	{
    		Item = item;
    		PropertyName = propName;
    		OldValue = oldValue;
    	}

    	/// <summary>
    	/// This overload leaves OldValue null.
    	/// </summary>
    	internal ItemPropertyUpdatedEventArgs( IPropertyNotifier item, string propName)
    	{
    		Item = item;
    		PropertyName = propName;
    	}

    	public IPropertyNotifier Item { get; private set; }

    	public string PropertyName { get; private set; }

    	public object OldValue { get; private set; }
	}
}
