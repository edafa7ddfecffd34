/*
 * A nib-loaded table cell with a title label and a text field held as designer outlets. The static
 * constructor loads the shared nib once for the type, and Key holds the cell's name as an
 * NSString.
 */
using System;

using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace WasteOnBoard.DORBENO.Cards
{
    [Register("SimpleTextFieldCard")]
    public class SimpleTextFieldCard : UITableViewCell
    {
        public static readonly UINib Nib;

        public static readonly NSString Key = new NSString( "SimpleTextFieldCard" );
        private Action<string> _onTextChange;

        static SimpleTextFieldCard()
        {
            Nib = UINib.FromName( "SimpleTextFieldCard", NSBundle.MainBundle );
        }

        protected SimpleTextFieldCard( IntPtr handle )
            : base( handle )
        {
            // Note: this .ctor should not contain any initialization logic.
        }

        [Outlet]
        UILabel lblTitle { get; set; }

        [Outlet]
        UITextField txtInput { get; set; }

        /// <summary>
        /// Disposes each outlet that is set and nulls it, so a second call finds nothing left to
        /// release.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if ( lblTitle != null ) {
                lblTitle.Dispose();
                lblTitle = null;
            }

            if ( txtInput != null ) {
                txtInput.Dispose();
                txtInput = null;
            }
        }
    }
}
