using UIKit;
using CoreGraphics;
using Foundation;

namespace Dalvaria.WasteOnBoard.UILib.CKSidebar.Badge
{
    /// <summary>
    /// A split view controller that that has a badge and can be used inside a sidebar newsplit group. Use this split controller to tie sidebar and content within the same
    /// controller and it will take care of showing the respective view details.
    /// </summary>
    public sealed class CKBadgeSplitView : UISplitViewController, ICKBadgeSidebarItem
    {
        /// <summary>
        /// This constructor creates no BarItem, so BarItem stays null.
        /// </summary>
        private CKBadgeSplitView(UIViewController master, UIViewController detail)
        {
            this.Master = master;
            this.Detail = detail;
            // AllVisible keeps both columns on screen.
            this.PreferredDisplayMode = UISplitViewControllerDisplayMode.AllVisible;
            this.IsSelected = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CKBadgeSplitView"/> class.
        /// </summary>
        /// <param name="master">Master.</param>
        /// <param name="detail">Detail.</param>
        /// <param name="selected">Selected Icon.</param>
        /// <param name="unSelected">UnSelected Icon</param>
        public CKBadgeSplitView(UINavigationController master, UIViewController detail, string selected, string unSelected)
        {
            this.Master = master;
            this.Detail = detail;
            this.PreferredDisplayMode = UISplitViewControllerDisplayMode.AllVisible;
            this.IsSelected = false;
            // CKSideBarItem takes the unselected icon first, the reverse of this constructor's
            // parameters.
            this.BarItem = new CKSideBarItem(unSelected, selected);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CKBadgeSplitView"/> class.  
        /// </summary>
        /// <param name="master">Master.</param>
        /// <param name="detail">Detail.</param>
        /// <param name="selected">Selected icon</param>
        /// <param name="unSelected">Unselected icon.</param>
        public CKBadgeSplitView(UIViewController master, UIViewController detail, string selected, string unSelected)
        {
            this.Master = master;
            this.Detail = detail;
            this.PreferredDisplayMode = UISplitViewControllerDisplayMode.AllVisible;
            this.IsSelected = false;
            this.BarItem = new CKSideBarItem(unSelected, selected);
        }


        #region Composition
        /// <summary>
        /// Only Master is read in this class, to route ShowViewController.
        /// </summary>
        private UIViewController Master;
        private UIViewController Detail;
        #endregion

        #region ICKSIdeBarItem

        /// <summary>
        /// Gets or sets the bar item.
        /// </summary>
        /// <value>The bar item.</value>
        public CKSideBarItem BarItem { get; set; }

        /// <summary>
        /// Gets the controller.
        /// </summary>
        /// <value>The controller.</value>
        public UIViewController Controller
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Sets a value indicating whether this item is selected.
        /// </summary>
        /// <value><c>true</c> if is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        public bool TryDeeplink(System.Collections.Generic.List<string> args) => args.Count > 0 && args[0] == Name; // the link names this item
        #endregion
        #region ICKBadgeSidebarItem

        /// <summary>
        /// Plain property; nothing here redraws when it changes.
        /// </summary>
        public string BadgeText { get; set; }



        /// <summary>
        /// Shows on Master whenever it is set. The last branch covers any controller, so base runs
        /// only when Master is null.
        /// </summary>
        public override void ShowViewController(UIViewController vc, NSObject sender)
        {
            //iPad
            if (Master != null)
            {
                if (Master is UINavigationController)
                {
                    ((UINavigationController)Master).ShowViewController(vc, sender);
                }
                else if (Master is UITableViewController)
                {
                    ((UITableViewController)Master).ShowViewController(vc, sender);
                }
                else if (Master is UIViewController)
                {
                    ((UIViewController)Master).ShowViewController(vc, sender);
                }

            }
            else//iPhone
            {
                base.ShowViewController(vc, sender);
            }
        }


        #endregion
    }

}
