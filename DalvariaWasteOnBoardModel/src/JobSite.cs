/*
 * Groups jobs into a site that is created from its first job and carries a display sequence,
 * customer address fields and a count of jobs whose last operation is unread. JobSiteCollection
 * keeps sites in an observable list and can reorder them by Sequence, raising one change
 * notification after the sort. The job list and the group link are excluded from binary
 * serialization, so a deserialized site has a null job list, which UpdateUnreadCount treats as a
 * count of zero.
 */
using System;
using System.Linq;
using System.Xml.XPath;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Model {
  [Serializable]
  public class JobSite {
    Session _session;

    [NonSerialized]
    List<Job> _jobs;

    public JobSite(Job job, Session session) {
      _session = session;
      _jobs = new List<Job>();
      _jobs.Add(job);
    }

    public int Sequence { get; set; }

    public string SequenceDisplay { get; set; }

    public JobSiteStatus Status { get; }
    
    public List<Job> Jobs { get { return _jobs; } }

    [NonSerialized]
    JobSiteGroup _jobSiteGroup;

    /// <summary>
    /// The group the site is listed in.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public JobSiteGroup JobSiteGroup { get { return _jobSiteGroup; } set { _jobSiteGroup = value; } }

    public string CustName { get; set; }
    public string AddressName { get; set; }
    public string CustAddress1 { get; set; }
    public string CustAddress2 { get; set; }
    public string CustCity { get; set; }
    public string CustZip { get; set; }
    public string CustState { get; set; }
    public int? JobSiteUniqueId { get; set; }

    public int LastRemoteUpdateUnreadCount { get; private set; }

    /// <summary>
    /// Counts the site's jobs whose last dispatcher change is not read yet.
    /// </summary>
    public void UpdateUnreadCount() {
      // Jobs with no last operation are skipped; for example, three jobs where one has none and
      // one is unread give a count of 1.
      LastRemoteUpdateUnreadCount = _jobs == null ? 0 : _jobs.Count(j => j.LastOperation != null && j.LastOperation.IsUnread);
    }

    public bool Expanded { get; set; }
  }

  [Serializable, System.Diagnostics.DebuggerTypeProxy(typeof(EnumerableDebuggerTypeProxy))]
  public class JobSiteCollection : ObservableCollectionBase<JobSite> {
    public JobSiteCollection() {
    }

    public void Add(JobSite item) {
      base.Add(item);
    }

    public void AddRange(IEnumerable<JobSite> items) {
      foreach (var item in items)
        base.Add(item);
    }

    public void AddRange(JobSiteCollection items) {
      foreach (var item in items)
        base.Add(item);
    }

    public JobSite this[int index] { get { return base[index]; } set { base[index] = value; } }

    public void Remove(JobSite item) {
      base.Remove(item);
    }

    public void Insert(int index, JobSite item) {
      base.Insert(index, item);
    }

    public void SortBySequence() {
      // The sort rearranges InnerList in place, and OnCollectionChanged then signals the new
      // order.
      InnerList.Sort(new SequenceComparer());
      OnCollectionChanged();
    }

    class SequenceComparer : System.Collections.IComparer {
    public SequenceComparer() {}

    public int Compare(object x, object y) {
      // Each element is cast to JobSite, so the list may hold only sites; the order is ascending
      // by Sequence alone.
      return ((JobSite)x).Sequence.CompareTo(((JobSite)y).Sequence);
    }}
  }
}
