// Stand-in for Xamarin.iOS: the UIKit members the job helper, the transport document cells and the
// waste disposal list call (popover presentation, modal transition style, alert text fields).
// Nothing is drawn; properties keep what is set.
using System;
using System.Collections.Generic;
using Foundation;

namespace UIKit
{
	public enum UIModalTransitionStyle { CoverVertical, FlipHorizontal, CrossDissolve, PartialCurl }

	public partial class UIViewController
	{
		UIPopoverPresentationController popoverPresentationController;

		public UIModalTransitionStyle ModalTransitionStyle { get; set; }

		/// <summary>Made on first access, like the view; it keeps where the popover points.</summary>
		public UIPopoverPresentationController PopoverPresentationController =>
			popoverPresentationController ?? (popoverPresentationController = new UIPopoverPresentationController());
	}

	public partial class UIPopoverPresentationController
	{
		public NSObject Delegate { get; set; }
		public UIPopoverArrowDirection PermittedArrowDirections { get; set; }
	}

	public partial class UIAlertController
	{
		readonly List<UITextField> textFields = new List<UITextField>();

		public UITextField[] TextFields => textFields.ToArray();

		/// <summary>Adds a text field and hands it to the configuration handler.</summary>
		public void AddTextField(Action<UITextField> configurationHandler)
		{
			var field = new UITextField();
			configurationHandler?.Invoke(field);
			textFields.Add(field);
		}
	}
}
