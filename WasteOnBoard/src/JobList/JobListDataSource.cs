using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Util;

namespace WasteOnBoard.JobList
{
    /// <summary>
    /// Table data source for job lists. Implements a generic grouping. Each group is
    /// a JobSite and the jobs for that site.
    /// </summary>
    public partial class JobListDataSource : UITableViewSource
    {
        const string LogSource = "JobListDataSource";
        const string LogTapsgestureFailed = "Tapgesture not complete";
        const string LogRouteIdNotFoundInTag = "RouteId not found in tag";
        readonly JobListViewController _controller;

        readonly List<JobSiteGroup> _jobSiteGroups;
        bool _showJobSiteOnly;

        /// <summary>
        /// One list per site group; row 0 is always the site header (item index -1) and the rest
        /// are the job route stops.
        /// </summary>
        readonly List<List<RowInfo>> _rowIndices;
        bool _needsRebuildIndices;

        /// <summary>
        /// The item indices of each section as they stood when row moving started; null when no
        /// rows are being moved.
        /// </summary>
        public Dictionary<int, List<int>> m_originalsectionsdic;

        public JobListDataSource (JobListViewController controller)
        {
            _controller = controller;

            _jobSiteGroups = AppDelegateCommon.SharedInstance.Session.JobSiteGroups;
            _rowIndices = new List<List<RowInfo>> ();
        }

        #region Properties

        public Action Reload { get; set; }

        public bool ShowJobSiteOnly
        {
            set 
            { 
                // Setting the same value again does not force an index rebuild.
                if (_showJobSiteOnly == value)
                    return;
                
                _showJobSiteOnly = value;
                _needsRebuildIndices = true;
            }
        }
        
        #endregion
        
        [Export ("HeaderClickJoblist:")]
        public void HeaderClick(UITapGestureRecognizer sender)
        {
            // Ignore if the views are moved because of editing
            if (_controller.DataSource.m_originalsectionsdic != null)
            {
                if (LogTapsgestureFailed != null)
                    Logger.Warn(LogSource, " " + LogTapsgestureFailed);
                return;
            }
                
            if (sender.View.Tag == null)
            {
                if (LogRouteIdNotFoundInTag != null)
                    Logger.Warn(LogSource, " " + LogRouteIdNotFoundInTag);
                return;
            }

            // The header view's Tag holds its section index.
            ToggleSection((int)(sender.View.Tag));
        }

        /// <summary>
        /// Folds the section's rows to their sites, or unfolds them when they are folded.
        /// </summary>
        void ToggleSection(int sectiontapped)
        {
            if(_rowIndices.Count > 0)
            {
                bool collapse = false;
                // Marking the header height invalid makes its height be worked out again on
                // reload.
                _rowIndices[sectiontapped][0].CellHeightIsValid = false; //forces a recalculation
                foreach (var rowinfo in _rowIndices[sectiontapped])
                {
                    // Once any visible row is seen, this row and every later one collapse; if none
                    // were visible the whole section expands.
                    if (rowinfo.Visible == true)
                        collapse = true;

                    rowinfo.Visible = !collapse;
                    if (collapse)
                        rowinfo.ViewMode = JobItemViewMode.SiteOnly;
                    else
                        rowinfo.ViewMode = JobItemViewMode.SiteAndJob;
                }
                
                _controller.TableView.ReloadData(); //causes nasty recursion for some reason
                
                // Only an expanded section is scrolled so its header is at the top.
                if (!collapse)
                    _controller.TableView.ScrollToRow(NSIndexPath.FromItemSection(0,sectiontapped), UITableViewScrollPosition.Top, true);
            }
        }

        public void RebuildRowIndices ()
        {
            RebuildRowIndices(false); 
        }

        public void RebuildRowIndices (bool forceRebuild)
        {
            if (forceRebuild)
                _needsRebuildIndices = true;
            
            if (_needsRebuildIndices)
            {
                _rowIndices.Clear ();
                
                // this is to keep track of what the last accessed cell is, previously it was being done through an expensive LINQ query.
                for (int s = 0; s < _jobSiteGroups.Count; s++)
                {
                    _rowIndices.Add (new List<RowInfo> ());

                    _rowIndices [s].Add (new RowInfo (-1, 0) { Visible = true, ViewMode = JobItemViewMode.SiteOnly });

                    for (int i = 0; i < _jobSiteGroups[s].JobSites.Count; i++)
                    {
                        // In site-only mode each group keeps just its header row.
                        if (_showJobSiteOnly)
                            break;
                        
                        for (int jobIndex = 0; jobIndex < _jobSiteGroups[s].JobSites[i].Jobs.Count; jobIndex++)
                        {
                            // Collapsed sites add no job rows, but the group still keeps its header.
                            if (!_jobSiteGroups[s].JobSites[i].Expanded)
                                continue;

                            _rowIndices [s].Add (new RowInfo (i, jobIndex) { Visible = true, ViewMode = jobIndex == 0 ? JobItemViewMode.SiteAndJob : JobItemViewMode.JobOnly });
                        }
                    }
                }
                
                _needsRebuildIndices = false;
            }
        }

        public override void WillDisplay (UITableView tableView, UITableViewCell cell, Foundation.NSIndexPath indexPath)
        {
            var c = cell as JobItemCell;
            if (c != null)
            {
                c.RemoveEffect();
            }
            return;
        }

        /// <summary>
        /// A section a route group: its first row shows the group, the others its jobs by site.
        /// </summary>
        public override nint NumberOfSections (UITableView tableView)
        {
            RebuildRowIndices ();
            return _rowIndices.Count;
        }

        public override nint RowsInSection (UITableView tableview, nint section)
        {
            RebuildRowIndices ();
            return _rowIndices [(int)section].Count;
        }

        /// <summary>
        /// The group's name and how far its work is.
        /// </summary>
        public override string TitleForHeader (UITableView tableView, nint section)
        {
            var group = _jobSiteGroups [(int)section];
            return string.IsNullOrEmpty (group.Detail) ? group.Name : group.Name + " (" + group.Detail + ")";
        }

        public override UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath)
        {
            var cell = tableView.DequeueReusableCell (JobItemCell.ReusableId) as JobItemCell ?? new JobItemCell (JobItemCell.ReusableId);
            var row = _rowIndices [(int)indexPath.Section] [(int)indexPath.Row];
            cell.UpdateCell (AppDelegateCommon.SharedInstance.Session, (int)indexPath.Section, row.ItemIndex,
                row.ItemIndex < 0 ? -1 : row.SubItemIndex, row.ViewMode);
            return cell;
        }

        /// <summary>
        /// The group's row folds or unfolds its jobs; a job's row selects the job.
        /// </summary>
        public override void RowSelected (UITableView tableView, NSIndexPath indexPath)
        {
            var row = _rowIndices [(int)indexPath.Section] [(int)indexPath.Row];
            if (row.ItemIndex < 0)
                ToggleSection ((int)indexPath.Section);
            else if (JobSelected != null)
                JobSelected (this, new JobSelectedEventArgs ((int)indexPath.Section, row.ItemIndex, row.SubItemIndex));
        }

        /// <summary>
        /// A job moved within its group: the move is kept (as positions among the group's jobs) for
        /// the session when the editing is accepted.
        /// </summary>
        public override void MoveRow (UITableView tableView, Foundation.NSIndexPath sourceIndexPath, Foundation.NSIndexPath destinationIndexPath)
        {
            if (sourceIndexPath.Section != destinationIndexPath.Section || destinationIndexPath.Row == 0)
            {
                tableView.ReloadData ();
                return;
            }
            var rows = _rowIndices [(int)sourceIndexPath.Section];
            var row = rows [(int)sourceIndexPath.Row];
            rows.RemoveAt ((int)sourceIndexPath.Row);
            rows.Insert ((int)destinationIndexPath.Row, row);
            _moves.Add (new MoveRowOperation ((int)sourceIndexPath.Section, (int)sourceIndexPath.Row - 1, (int)destinationIndexPath.Row - 1));
            _jobSiteGroups [(int)sourceIndexPath.Section].JobSites [row.ItemIndex].Jobs [row.SubItemIndex].Reordering = true;
            OnMoveRowOperationsUpdated ();
        }

        /// <summary>
        /// The moves made since the editing began.
        /// </summary>
        readonly List<MoveRowOperation> _moves = new List<MoveRowOperation> ();

        public bool HasMoves
        {
            get { return _moves.Count > 0; }
        }

        /// <summary>
        /// The row of the job, or null when the list does not show it; the rows are counted again,
        /// as the session's groups may have changed (a job reassigned leaves them) since.
        /// </summary>
        public NSIndexPath IndexPathOf (Job job)
        {
            RebuildRowIndices (true);
            for (int s = 0; s < _rowIndices.Count; s++)
                for (int r = 0; r < _rowIndices [s].Count; r++)
                {
                    var row = _rowIndices [s] [r];
                    if (row.ItemIndex >= 0 && _jobSiteGroups [s].JobSites [row.ItemIndex].Jobs [row.SubItemIndex] == job)
                        return NSIndexPath.FromRowSection (r, s);
                }
            return null;
        }

        #region Temp-drag support

        public void StartMoveRows ()
        {
            m_originalsectionsdic = new Dictionary<int, List<int>> ();
            for (int s = 0; s < _rowIndices.Count; s++)
                m_originalsectionsdic [s] = _rowIndices [s].ConvertAll (r => r.ItemIndex);
        }
        
        public void FinishMoveRows ()
        {
            m_originalsectionsdic = null;
            _moves.Clear ();
        }
        
        /// <summary>
        /// The rows go back to where they were when the editing began.
        /// </summary>
        public void UndoMoveRows (UITableView tableView)
        {
            foreach (var job in _jobSiteGroups.SelectMany (g => g.JobSites).SelectMany (site => site.Jobs))
                job.Reordering = false;
            _moves.Clear ();
            RebuildRowIndices (true);
            tableView.ReloadData ();
            OnMoveRowOperationsUpdated ();
        }
        
        /// <summary>
        /// The session takes the moves: the jobs get their new sequences.
        /// </summary>
        public void AcceptMoveRows ()
        {
            if (_moves.Count > 0)
                AppDelegateCommon.SharedInstance.Session.ReOrderJobs (new List<MoveRowOperation> (_moves));
            _moves.Clear ();
        }

        public event EventHandler MoveRowOperationsUpdated;

        void OnMoveRowOperationsUpdated ()
        {
            if (MoveRowOperationsUpdated != null)
                MoveRowOperationsUpdated (this, EventArgs.Empty);
        }
        
        #endregion
        
        #region Item selection

        public event EventHandler<JobSelectedEventArgs> JobSelected;

        #endregion

        private class RowInfo
        {
            public int ItemIndex;
            public int SubItemIndex;
            public bool Visible;
            public bool CellHeightIsValid;
            public float CellHeight;
            public JobItemViewMode ViewMode;

            public RowInfo ()
            {
            }

            public RowInfo (int itemIndex, int subItemIndex)
            {
                ItemIndex = itemIndex;
                SubItemIndex = subItemIndex;
            }
        }
    }
}
