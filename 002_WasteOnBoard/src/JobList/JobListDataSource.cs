using System;
using System.Collections.Generic;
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

            if(_rowIndices.Count > 0)
            {
                // The header view's Tag holds its section index.
                int sectiontapped = (int)(sender.View.Tag);
                bool collapse = false;
                // Marking the header height invalid makes its height be worked out again on
                // reload.
                _rowIndices[(int)sender.View.Tag][0].CellHeightIsValid = false; //forces a recalculation
                foreach (var rowinfo in _rowIndices[(int)sender.View.Tag])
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

                    _rowIndices [s].Add (new RowInfo (-1, 0));

                    for (int i = 0; i < _jobSiteGroups[s].JobSites.Count; i++)
                    {
                        // In site-only mode each group keeps just its header row.
                        if (_showJobSiteOnly)
                            break;
                        
                        for (int rss = 0; rss < _jobSiteGroups[s].JobSites[i].Jobs.Count; rss++)
                        {
                            // Collapsed sites add no job rows, but the group still keeps its header.
                            if (!_jobSiteGroups[s].JobSites[i].Expanded)
                                continue;

                            _rowIndices [s].Add (new RowInfo (i, rss));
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

        public override void MoveRow (UITableView tableView, Foundation.NSIndexPath sourceIndexPath, Foundation.NSIndexPath destinationIndexPath)
        {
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
        }
        
        public void UndoMoveRows (UITableView tableView)
        {
            tableView.ReloadData ();
        }
        
        public void AcceptMoveRows ()
        {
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
