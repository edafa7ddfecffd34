/*
 * Question contract: index, text, current answer and type, whose sole value is List.
 */
namespace Dalvaria.WasteOnBoard.Model.Questionnaire
{
	public enum QuestionType
	{
		List
	}

	public interface IQuestion
	{
		int Index { get; set; }
		string Question { get; set; }
		Answer CurrentAnswer { get; set; }
		QuestionType QuestionType { get; }
	}
}
