/*
 * A table cell that shows a status message in one of three styles: normal, loading with a spinner,
 * or error with an alert icon. Callers set Message, Style, ShowActionButton and ActionButtonTitle,
 * then call UpdateView, which copies them onto the outlets. The nib's action button reaches
 * OnActionButtonClicked, which raises ActionButtonClicked.
 */
using System;
using System.Drawing;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.UILib.MyCardView;

namespace Dalvaria.WasteOnBoard.UILib
{
    [Register("StatusMessageCell")]
    public partial class StatusMessageCell : UITableViewCell, MyCardView.IUpdatableView
    {
        /// <summary>
        /// Reuse identifier and registered name for this cell.
        /// </summary>
        public static readonly NSString Key = new NSString("StatusMessageCell");
        public static readonly UINib Nib;

        public enum StatusCellStyle
        {
            Normal,
            Loading,
            Error
        }

        public StatusMessageCell(IntPtr handle)
            : base(handle)
        {
        }

        public StatusCellStyle Style { get; set; }

        public string Message { get; set; }

        public bool ShowActionButton { get; set; }

        public string ActionButtonTitle { get; set; }
        
		public event EventHandler ActionButtonClicked;

		/// <summary>
		/// Raised with this cell as sender and null event args; nothing happens without
		/// subscribers.
		/// </summary>
		[Action("OnActionButtonClicked:")]
		void OnActionButtonClicked(NSObject sender) 
		{ 
			if (ActionButtonClicked != null) {
				ActionButtonClicked(this, null);
			}
		}
	
        /// <summary>
        /// The properties take effect only here. The button title is set for both the normal and
        /// highlighted states.
        /// </summary>
        public void UpdateView()
        {
            labMessage.Text = Message;

            btnAction.SetTitle(ActionButtonTitle, UIControlState.Normal);
            btnAction.SetTitle(ActionButtonTitle, UIControlState.Highlighted);

            switch (Style)
            {
                // Loading hides the icon and the button, disables the button and starts the
                // indicator spinning.
                case StatusCellStyle.Loading:
                    imgIcon.Hidden = true;
                    actIndicator.Hidden = false;
                    btnAction.Hidden = true;
					btnAction.Enabled = false;
                    actIndicator.StartAnimating();
                    break;

                // The button shows only when ShowActionButton is set and the title has text.
                case StatusCellStyle.Normal:
                    imgIcon.Hidden = true;
                    actIndicator.Hidden = true;
                    btnAction.Hidden = !ShowActionButton
						|| String.IsNullOrWhiteSpace(ActionButtonTitle);
					btnAction.Enabled = true;
                    actIndicator.StopAnimating();
                    break;

                // Error behaves like Normal but also shows the info_alert icon.
                case StatusCellStyle.Error:
					imgIcon.Image = UIImage.FromFile("info_alert.png");
					imgIcon.Hidden = false;
                    actIndicator.Hidden = true;
                    btnAction.Hidden = !ShowActionButton
						|| String.IsNullOrWhiteSpace(ActionButtonTitle);
					btnAction.Enabled = true;
                    actIndicator.StopAnimating();
                    break;
            }
        }
    }
}
