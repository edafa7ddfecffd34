using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.Dorbeno;

namespace Dalvaria.WasteOnBoard.Model.Questionnaire
{
	/// <summary>
	/// Serializable set of questions shown within a board computer dialog.
	/// </summary>
	[System.Serializable]
	public class Questionnaire
	{
		public Questionnaire()
		{
			Questions = new List<IQuestion>();
		}

		public Dalvaria.WasteOnBoard.Model.Dorbeno.BoardComputerDialog.Type Dialog
		{
			get;
			set;
		}

		/// <summary>
		/// Whether a value may be typed instead of picked from a question's answers.
		/// </summary>
		public bool AllowCustomValue
		{
			get;
			set;
		}

		/// <summary>
		/// The state of the job the questionnaire is answered for.
		/// </summary>
		public JobStatus JobStatus
		{
			get;
			set;
		}

		/// <summary>
		/// Typed as IQuestion, so one questionnaire can mix question kinds.
		/// </summary>
		public System.Collections.Generic.List<IQuestion> Questions
		{
			get;
			set;
		}
	}
}
