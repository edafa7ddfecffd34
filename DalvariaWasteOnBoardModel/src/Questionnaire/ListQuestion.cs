using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Model.Questionnaire
{
	/// <summary>
	/// Question answered by picking one entry from Answers, held in CurrentAnswer.
	/// </summary>
	[System.Serializable]
	public class ListQuestion : IQuestion
	{
		public ListQuestion()
		{
		}

		public int Index
		{
			get;
			set;
		}

		public string Question
		{
			get;
			set;
		}

		/// <summary>
		/// Explains the question under its title; null when it has none.
		/// </summary>
		public string Description
		{
			get;
			set;
		}

		/// <summary>
		/// The questionnaire the question belongs to.
		/// </summary>
		public Questionnaire Questionnaire
		{
			get;
			set;
		}

		/// <summary>
		/// Holds the answer picked from Answers; null means no answer yet.
		/// </summary>
		public Answer CurrentAnswer
		{
			get;
			set;
		}

		public System.Collections.Generic.List<Answer> Answers
		{
			get;
			set;
		}

		public QuestionType QuestionType
		{
			get;
		}
	}
}
