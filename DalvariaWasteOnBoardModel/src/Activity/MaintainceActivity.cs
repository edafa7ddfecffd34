using System;

namespace Dalvaria.WasteOnBoard.Model.Activity
{
	/// <summary>
	/// Activity for Truck being serviced
	/// </summary>
	[Serializable]
    public class MaintainceActivity : BaseActivity
    {
		/// <summary>
		/// Remarks.
		/// </summary>
		public string Remarks;


		/// <summary>
		/// Initializes a new instance of the <see cref="Dalvaria.WasteOnBoard.Model.Activity.MaintainceActivity"/> class.
		/// </summary>
		public MaintainceActivity()
        { }

		/// <summary>
		/// Gets the title.
		/// </summary>
		/// <value>The title.</value>
		public override string Title
        {
            get
            {
                // Always the service text; Remarks has no effect on the title.
                return LanguageHelper.Text(Language.namedText.ACT_MAINTAIN, Language.textKey.SERVICE);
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
                return Title;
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
                // Reported as Service, not by the class name.
                return ActivityType.Maintenance;
            }
        }
    }
}
