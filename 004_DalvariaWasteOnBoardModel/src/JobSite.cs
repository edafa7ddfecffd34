using System;
using System.Xml.XPath;
using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Model {
  [Serializable]
  public class JobSite {
    Session _session;

    /// <summary>
    /// Jobs are left out of serialization, so after deserializing this list is null, not empty.
    /// </summary>
    [NonSerialized]
    List<Job> _jobs;

    /// <summary>
    /// A site always starts with exactly one job, the one that created it.
    /// </summary>
    public JobSite(Job job, Session session) {
      _session = session;
      _jobs = new List<Job>();
      _jobs.Add(job);
    }

    public int Sequence { get; set; }

    public string SequenceDisplay { get; set; }

    /// <summary>
    /// Getter-only with no initializer, so it always returns the enum default.
    /// </summary>
    public JobSiteStatus Status { get; }
    
    /// <summary>
    /// Returns the live list, so changes by callers alter the site directly.
    /// </summary>
    public List<Job> Jobs { get { return _jobs; } }

    public string CustName { get; set; }
    public string AddressName { get; set; }
    public string CustAddress1 { get; set; }
    public string CustAddress2 { get; set; }
    public string CustCity { get; set; }
    public string CustZip { get; set; }
    public string CustState { get; set; }
    public int? JobSiteUniqueId { get; set; }

    public int LastRemoteUpdateUnreadCount { get; private set; }

    public void UpdateUnreadCount() {
    }

    public bool Expanded { get; set; }
  }

  [Serializable, System.Diagnostics.DebuggerTypeProxy(typeof(EnumerableDebuggerTypeProxy))]
  public class JobSiteCollection : ObservableCollectionBase {
    public JobSiteCollection() {
    }

    public void Add(JobSite item) {
    }

    public void AddRange(IEnumerable<JobSite> items) {
    }

    public void AddRange(JobSiteCollection items) {
    }

    public JobSite this[int index] { set {} }

    public void Remove(JobSite item) {
    }

    public void Insert(int index, JobSite item) {
    }

    public void SortBySequence() {
    }

    class SequenceComparer : System.Collections.IComparer {
    public SequenceComparer() {}

    /// <summary>
    /// Throws if either item is not a JobSite; sites with equal Sequence compare as equal, and the
    /// sort may place them in either order.
    /// </summary>
    public int Compare(object x, object y) {
      return ((JobSite)x).Sequence.CompareTo(((JobSite)y).Sequence);
    }}
  }
}
