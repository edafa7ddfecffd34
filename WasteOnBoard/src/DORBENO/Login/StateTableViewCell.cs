/*
 * Defines a table cell registered under the name StateTableViewCell, with a reuse key, a nib from
 * the main bundle and outlets for a chevron image, a state-type image and a state label.
 */
using System;
using Foundation;
using UIKit;

namespace WasteOnBoard.DORBENO.Login
{
    [Register("StateTableViewCell")]
    public class StateTableViewCell : UITableViewCell
    {
        public static readonly NSString Key = new NSString(typeof(StateTableViewCell).Name);
        public static readonly UINib Nib;

        /// <summary>
        /// Runs once, before the first use of the type, and loads a nib named after the class.
        /// </summary>
        static StateTableViewCell()
        {
            Nib = UINib.FromName(typeof(StateTableViewCell).Name, NSBundle.MainBundle);
        }

        public StateTableViewCell(IntPtr handle)
            : base(handle)
        {
        }

        [Outlet]
        UIImageView imgChevron { set; get; }

        [Outlet]
        UIImageView imgStateType { set; get; }

        [Outlet]
        UILabel lblState { set; get; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
