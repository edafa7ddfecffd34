using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.JobList
{
    /// <summary>
    /// The registered name ties this class to the Objective-C runtime and interface files, so
    /// renaming it breaks loading from a storyboard or nib.
    /// </summary>
    [Register("JobListFilterController")]
    public class JobListFilterController : UIViewController
    {
        #region Constants

        private const string ViewName = "JobListview";

        #endregion

        #region Constructors

        public JobListFilterController()
        {
        }

        /// <summary>
        /// The runtime calls this constructor when it wraps a native instance, such as one created
        /// from an interface file.
        /// </summary>
        public JobListFilterController(IntPtr handle) : base(handle)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Callers can assign the filter but never read it back through this controller.
        /// </summary>
        public JobListFilter Filter { private get; set; }

        #endregion

        #region View Events

        public override void ViewDidLoad()
        {
          
        }

        #endregion

        #region Private Methods

        private void UpdateView()
        {
            
        }

        #endregion

        #region Events

        public event EventHandler Cancelled;

        void OnCancelled(object sender, EventArgs e)
        {
        }

        public event EventHandler Done;

        void OnDone(object sender, EventArgs e)
        {
        }

        #endregion

        #region Designer Outlets

        /// <summary>
        /// Outlet property names must match the connections in the interface file, or they stay
        /// null after loading.
        /// </summary>
        [Outlet]
        UISegmentedControl segGroupBy { get; set; }

        [Outlet]
        UISwitch switchCombineJobSites { get; set; }

        private void ReleaseDesignerOutlets()
        {
        }

        #endregion
    }
}
