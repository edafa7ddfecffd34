/*
 * Event data that names a selected job by three indexes: site group, site and job, all fixed by
 * the constructor.
 */
using System;
using UIKit;

namespace WasteOnBoard.JobList
{
    public partial class JobListDataSource : UITableViewSource
    {
       
        public class JobSelectedEventArgs : EventArgs
        {
            public JobSelectedEventArgs(int siteGroupIndex, int siteIndex, int jobIndex)
            {
                SiteGroupIndex = siteGroupIndex;
                SiteIndex = siteIndex;
                JobIndex = jobIndex;
            }

            /// <summary>
            /// Read-only from outside; the constructor sets all three once.
            /// </summary>
            public int SiteGroupIndex { get; private set; }
            public int SiteIndex { get; private set; }
            public int JobIndex { get; private set; }

        }
    }
}
