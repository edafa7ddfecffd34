// Stands in for UIKit (Xamarin.iOS): the alert text fields the route helpers ask for.
using System;
using System.Collections.Generic;

namespace UIKit
{
	public partial class UIAlertController
	{
		readonly List<UITextField> textFields = new List<UITextField>();

		/// <summary>Adds a text field to the alert; the handler sets it up.</summary>
		public void AddTextField(Action<UITextField> configurationHandler)
		{
			var field = new UITextField();
			configurationHandler?.Invoke(field);
			textFields.Add(field);
		}

		public UITextField[] TextFields => textFields.ToArray();
	}
}
