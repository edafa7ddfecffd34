using System;
using System.Diagnostics;

namespace Dalvaria.WasteOnBoard.Model.Activity
{
	/// <summary>
	/// Repair activity.
	/// </summary>
	[Serializable]
    public class RepairActivity : BaseActivity
    {
		/// <summary>
		/// The m_remarks.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_remarks;

		/// <summary>
		/// Initializes a new instance of the <see cref="Dalvaria.WasteOnBoard.Model.Activity.RepairActivity"/> class.
		/// </summary>
		public RepairActivity()
        { }

		/// <summary>
		/// Gets or Sets the remarks.
		/// </summary>
		/// <param name="value">Value.</param>
		public string Remarks
        {
            get { return m_remarks; }
            set { m_remarks = value; }
        }

		/// <summary>
		/// Gets the title.
		/// </summary>
		/// <value>The title.</value>
		public override string Title
        {
            get
            {
                return LanguageHelper.Text(Language.namedText.ACT_REPAIR, Language.textKey.REPAIR);
            }
        }

		/// <summary>
		/// Gets the progress title.
		/// </summary>
		/// <value>The progress title.</value>
		public override string ProgressTitle
        {
            get
            {
                return Title;
            }
        }

		/// <summary>
		/// Gets the GA title.
		/// </summary>
		/// <value>The GA title.</value>
		public override string GATitle
        {
            get
            {
                // Looks up the same text as Title rather than calling it, so the two must be kept
                // in step by hand.
                return LanguageHelper.Text(Language.namedText.ACT_REPAIR, Language.textKey.REPAIR);
            }
        }

		/// <summary>
		/// Gets the type of the kind.
		/// </summary>
		/// <value>The kind.</value>
		public override ActivityType Kind
        {
            get
            {
                return ActivityType.Repair;
            }
        }
    }
}
