/*
 * Edits a JobListFilter: how the job list is grouped, and whether jobs at one site are combined.
 * ViewDidLoad fills the segmented control and the Cancel and Done buttons, then shows the filter's
 * current values. Done writes the choices back into the filter and raises Done; Cancel raises
 * Cancelled and leaves the filter as it was. Filter must be set before the view loads, since
 * UpdateView reads it. Neither handler dismisses the controller itself.
 */
using System;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.JobList
{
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

        public JobListFilterController(IntPtr handle) : base(handle)
        {
        }

        #endregion

        #region Properties

        public JobListFilter Filter { private get; set; }

        #endregion

        #region View Events

        /// <summary>
        /// The groupings to pick from (in the order of JobGroupByMethod) and whether jobs of one
        /// site are combined; cancel and done in the navigation bar.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            Title = TextConstants.GetText("Filter");
            // Any segments from the nib are removed before the localized titles are inserted.
            segGroupBy.RemoveAllSegments();
            var titles = new[] { "Date", "Suburb", "Route", "Scheduled time", "Time window" };
            // Each title is inserted at its own index without animation, so segment i stands for
            // the i-th title.
            for (int i = 0; i < titles.Length; i++)
                segGroupBy.InsertSegment(TextConstants.GetText(titles[i]), i, false);
            NavigationItem.LeftBarButtonItem = new UIBarButtonItem(UIBarButtonSystemItem.Cancel, OnCancelled);
            NavigationItem.RightBarButtonItem = new UIBarButtonItem(UIBarButtonSystemItem.Done, OnDone);
            UpdateView();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Shows the filter's grouping and site combining.
        /// </summary>
        private void UpdateView()
        {
            // The grouping's integer value selects the segment.
            segGroupBy.SelectedSegment = (int)Filter.GroupBy;
            switchCombineJobSites.On = Filter.AggregateByJobSite;
        }

        #endregion

        #region Events

        public event EventHandler Cancelled;

        void OnCancelled(object sender, EventArgs e)
        {
            // With no subscribers, cancelling does nothing.
            if (Cancelled != null)
                Cancelled(this, EventArgs.Empty);
        }

        public event EventHandler Done;

        /// <summary>
        /// The filter takes the grouping and site combining chosen (the job list follows).
        /// </summary>
        void OnDone(object sender, EventArgs e)
        {
            // With no segment selected (index -1), the filter keeps its grouping. Example: segment
            // 2 sets the grouping whose value is 2, the one titled Route.
            if (segGroupBy.SelectedSegment >= 0)
                Filter.GroupBy = (JobGroupByMethod)(int)segGroupBy.SelectedSegment;
            // The switch's state is always written back.
            Filter.AggregateByJobSite = switchCombineJobSites.On;
            if (Done != null)
                Done(this, EventArgs.Empty);
        }

        #endregion

        #region Designer Outlets

        [Outlet]
        UISegmentedControl segGroupBy { get; set; }

        [Outlet]
        UISwitch switchCombineJobSites { get; set; }

        private void ReleaseDesignerOutlets()
        {
            // The outlets are disposed when present.
            segGroupBy?.Dispose();
            switchCombineJobSites?.Dispose();
        }

        #endregion
    }
}
