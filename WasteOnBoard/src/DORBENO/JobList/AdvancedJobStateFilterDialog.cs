/*
 * A dialog that lists a fixed set of job states as toggles, each one editing the session's job
 * list filter. On load it adds one check box element per state, checked when the filter lists that
 * state, and then replaces the table source with its own. Tapping a row flips the option, mirrors
 * the change into the matching element, adds the state to the filter's list or removes it, and
 * reloads the table. Options and elements are both built in States order, so a row index finds
 * both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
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
        /// The job states a driver can list, in the order he meets them.
        /// </summary>
        static readonly JobStatus[] States = { JobStatus.PendingToAdd, JobStatus.NotStarted, JobStatus.Processing, JobStatus.Paused, JobStatus.Completed, JobStatus.Failed, JobStatus.Uncompleted };

        /// <summary>
        /// One entry per state in States order; table row i shows _options[i].
        /// </summary>
        readonly List<JobStateOption> _options = new List<JobStateOption>();

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            CreateScreen();
            TableView.Source = new OptionSource(this);
        }

        /// <summary>
        /// Clears every checkbox before the screen is built.
        /// Then one check box a job state, checked when the filter lists it.
        /// </summary>
        private void CreateScreen() {
            ProcessSelected();

            // A filter without a list yet counts as listing nothing.
            var listed = AppDelegateCommon.SharedInstance.Session.JobListFilter.JobStateFilterList ?? new List<JobStatus>();
            var section = new Section();
            foreach (var status in States)
            {
                var option = new JobStateOption { Title = Dalvaria.WasteOnBoard.Util.EnumDescriptionAttribute.TextOf(status), Status = status, Selected = listed.Contains(status) };
                _options.Add(option);
                section.Add(new HandledCheckBoxElement(option.Title, option.Selected));
            }
            Root.Add(section);
        }

        /// <summary>
        /// A row a state; a tap checks or unchecks it.
        /// </summary>
        class OptionSource : UITableViewSource
        {
            readonly AdvancedJobStateFilterDialog _dialog;

            public OptionSource(AdvancedJobStateFilterDialog dialog)
            {
                _dialog = dialog;
            }

            public override nint RowsInSection(UITableView tableview, nint section)
            {
                // The single default section holds every option.
                return _dialog._options.Count;
            }

            public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
            {
                var option = _dialog._options[(int)indexPath.Row];
                var cell = new UITableViewCell(UITableViewCellStyle.Default, null);
                cell.TextLabel.Text = option.Title;
                // The switch only shows the state. With its interaction off, taps reach the row,
                // and RowSelected does the toggling. It sits at a fixed x of 250 points and is 51
                // by 31.
                cell.ContentView.AddSubview(new UISwitch(new CoreGraphics.CGRect(250, 6, 51, 31)) { On = option.Selected, UserInteractionEnabled = false });
                return cell;
            }

            public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
            {
                var option = _dialog._options[(int)indexPath.Row];
                option.Selected = !option.Selected;
                // All the check box elements across the sections, in order. The element at the
                // row's index belongs to the same state, because both lists were filled in States
                // order.
                var element = _dialog.Root.SelectMany(s => s).OfType<HandledCheckBoxElement>().ElementAt((int)indexPath.Row);
                element.Selected = option.Selected;
                // The filter changes at once; the reload then redraws every switch from the
                // options.
                _dialog.HandleTappedJobState(option);
                tableView.ReloadData();
            }
        }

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

        private void HandleTappedJobState(JobStateOption option) {
            // None is never added to the filter or removed from it.
            if ( option.Status == JobStatus.None ) return;
            // The job state filters are the current session's job list filter.
            var filter = AppDelegateCommon.SharedInstance.Session.JobListFilter;
            var stateFilters = filter.JobStateFilterList ?? new List<JobStatus>();

            if ( option.Selected ) {
                stateFilters.Add( option.Status );
            } else {
                stateFilters.Remove( option.Status );
            }
            // Written back so that a filter with no list gets the new one; when it already had a
            // list, that same list is stored again.
            filter.JobStateFilterList = stateFilters;
        }

        /// <summary>
        /// A row's title, checked state and job state; the getters are internal.
        /// </summary>
        public class JobStateOption
        {
            public string Title { set; internal get; }
            public bool Selected { set; internal get; }
            public JobStatus Status { set; internal get; }
        }
    }
}
