// Stands in for UIKit (Xamarin.iOS) members used by the DORBENO container, instruction and
// questionnaire screens. Nothing is drawn.
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public partial class UIImage
	{
		/// <summary>A picture made from image bytes: none without bytes; nothing is decoded.</summary>
		public static UIImage LoadFromData(NSData data) => data == null || data.Length == 0 ? null : new UIImage(CGSize.Empty);
	}

	public partial class UITextField
	{
		/// <summary>Deletes the last character, as the keyboard's delete key would.</summary>
		public void DeleteBackward()
		{
			if (!string.IsNullOrEmpty(Text))
				Text = Text.Substring(0, Text.Length - 1);
		}
	}
}
