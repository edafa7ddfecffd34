using System.Collections.Generic;
using System.Linq;
using MonoTouch.Dialog;
using UIKit;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Dorbeno.JobList
{
    public class AdvancedJobStateFilterDialog : DialogViewController
    {
        public AdvancedJobStateFilterDialog(RootElement root) : base(root)
        {
        }

        /// <summary>
        /// Clears every checkbox before the screen is built.
        /// </summary>
        private void CreateScreen() {
            ProcessSelected();

           
        }

        /// <summary>
        /// Only HandledCheckBoxElement entries are reset; other elements keep their state.
        /// </summary>
        private void ProcessSelected() {
            foreach ( var section in Root ) {
                foreach ( var option in from s in section
                                        let o = s as HandledCheckBoxElement
                                        where o != null
                                        select o ) {
                    option.Selected = false;
                }
            }
        }

        /// <summary>
        /// None is never stored. The filter set is saved after every tap, so each change is kept.
        /// </summary>
        private void HandleTappedJobState(JobStateOption option) {
            if ( option.Status == JobStatus.None ) return;
            // The job state filters are the current session's job list filter.
            var filter = AppDelegateCommon.SharedInstance.Session.JobListFilter;
            var stateFilters = filter.JobStateFilterList ?? new List<JobStatus>();

            if ( option.Selected ) {
                stateFilters.Add( option.Status );
            } else {
                stateFilters.Remove( option.Status );
            }
            filter.JobStateFilterList = stateFilters;
        }

        public class JobStateOption
        {
            public string Title { set; internal get; }
            public bool Selected { set; internal get; }
            public JobStatus Status { set; internal get; }
        }
    }
}
