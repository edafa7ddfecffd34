/*
 * Holds one checklist entry with its group, position, label and mandatory flag, and reports every
 * real change of IsChecked through CheckStatusChanged.
 */
using System;

namespace Dalvaria.WasteOnBoard.Model.Checklist {
  [Serializable]
  public class CheckItem {
    private bool m_isChecked;

    public CheckItem() : this(null, null) {
    }

    public CheckItem(string id, string label) : this(id, label, false) {
    }

    public CheckItem(string id, string label, bool isMandatory) {
      Id = id;
      Label = label;
      IsMandatory = isMandatory;
    }

    public string GroupId { get; set; }
    public string GroupType { get; set; }
    public string GroupName { get; set; }
    public string Id { get; set; }
    public int Index { get; set; }
    public bool Enabled { get; set; }
    public bool IsMandatory { get; set; }
    public string Label { get; set; }
    public string Description { get; set; }

    public bool IsChecked {
      get { return m_isChecked; }
      set {
        // Assigning the value already held raises nothing, so listeners only hear actual flips.
        if (m_isChecked != value) {
          m_isChecked = value;
          // The local copy keeps a concurrent unsubscribe from nulling the handler between the
          // test and the call.
          EventHandler handler = CheckStatusChanged;
          if (handler != null)
            handler(this, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// The field target keeps subscribers out of binary serialization, so a deserialized item
    /// starts with no handlers.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler CheckStatusChanged;
  }
}
