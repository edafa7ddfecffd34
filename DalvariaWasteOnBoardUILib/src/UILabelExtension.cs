/*
 * Builds a label's attributed text from a tag and a value separated by three spaces, each part
 * with its own font and colour. The card defaults show the tag in small bold Helvetica Neue and
 * the value in medium Helvetica Neue at the normal text size, both in black.
 */
using Foundation;
using UIKit;
using CoreGraphics;

namespace Dalvaria.WasteOnBoard.UILib
{
    public static class UILabelExtension
    {

        public static readonly UIStringAttributes DefautTagLblAttrForCard = new UIStringAttributes
        {
            Font = UIFont.FromName ("HelveticaNeue-Bold", MyStyle.FontTextSmall),
            ForegroundColor = UIColor.Black
        };

        /// <summary>
        /// Sets the default text attributes to be used with combined tag/value labels used for the cards that house updates.
        /// </summary>
        /// <param name="label">Label.</param>
        /// <param name="tag">Tag.</param>
        /// <param name="value">Value.</param>
        public static void DefaultTextAttributesCardForCombined(this UILabel label, string tag, string value)
        {
            // Both static attribute sets are initialised when the class is first used, so the
            // field declared further down is ready here.
            label.ApplyTextAttributesForCombined(DefautTagLblAttrForCard, DefaultLblFontAttrForCard, tag, value);
        }

        public static void ApplyTextAttributesForCombined(this UILabel label, UIStringAttributes tagAttributes, UIStringAttributes valueAttributes, string tag, string value)
        {
            NSMutableAttributedString attributed = new NSMutableAttributedString(tag, attributes: tagAttributes);
            // The gap takes the tag's attributes. For example, tag "Weight" and value "12 kg" give
            // "Weight   12 kg", with only "12 kg" in the value style.
            attributed.Append(new NSMutableAttributedString("   ", attributes: tagAttributes));
            attributed.Append(new NSMutableAttributedString(value, attributes: valueAttributes));
            label.AttributedText = attributed;
        }

		public static readonly UIStringAttributes DefaultLblFontAttrForCard = new UIStringAttributes
		{
			Font = UIFont.FromName("HelveticaNeue-Medium", MyStyle.FontText),
			ForegroundColor = UIColor.Black
		};


	}
}
