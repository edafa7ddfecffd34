// Stands in for UIKit (iOS SDK): the members the DORBENO container exchange card uses.
namespace UIKit
{
	public partial class UIView
	{
		/// <summary>The id UI automation finds the view by; kept as set.</summary>
		public string AccessibilityIdentifier { get; set; }
	}

	public partial class UIActionSheet
	{
		public UIActionSheet(string title)
		{
			Title = title;
		}

		public nint AddButton(string title) => Add(title);
	}
}
