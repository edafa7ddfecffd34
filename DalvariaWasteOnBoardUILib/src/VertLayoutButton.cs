/*
 * UIButton that stacks its image, centred, above its title. It recomputes the edge insets on every
 * layout pass from the fitted size, the image size and the title font's line height. An image must
 * be set before layout.
 */
using System;
using CoreGraphics;
using UIKit;

namespace Dalvaria.WasteOnBoard.UILib
{
    /// <summary>
    /// When button title is long, need set ButtonView.VertLayoutButton new(), 
    /// and do not set VertLayoutButton.Size to build with Size constructors.
    /// </summary>
    public class VertLayoutButton : UIButton
    {
        public VertLayoutButton (CGRect frame) : base(frame)
        {
        }

        public VertLayoutButton (IntPtr handle) : base(handle)
        {
        }

        public VertLayoutButton (UIButtonType type) : base(type)
        {
        }

        public VertLayoutButton () : base()
        {
        }

        public override void LayoutSubviews ()
        {
            var size = SizeThatFits (new CoreGraphics.CGSize (0, 0)); 

            // Example: fitted size 100 × 80, image 40 × 40, line height 20. A left inset of 30
            // centres the image, and the bottom inset is 80 − 40 − 40 = 0.
            ImageEdgeInsets = new UIEdgeInsets (0, (size.Width - ImageView.Image.Size.Width) / 2, size.Height - ImageView.Image.Size.Height - TitleLabel.Font.LineHeight * 2, 0);

            // With those numbers the title starts 60 points down and shifts 40 points left to undo
            // the image's horizontal offset.
            TitleEdgeInsets = new UIEdgeInsets (ImageView.Image.Size.Height + TitleLabel.Font.LineHeight, -ImageView.Image.Size.Width, 0, 0);

            // Reserves one line height below the content for the title.
            ContentEdgeInsets = new UIEdgeInsets (0, 0, TitleLabel.Font.LineHeight, 0);;

            base.LayoutSubviews ();
        }
    }
}
