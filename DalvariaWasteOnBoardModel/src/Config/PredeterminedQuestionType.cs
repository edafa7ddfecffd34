/*
 * Predetermined question setting: None (0), Full or Custom.
 */
namespace Dalvaria.WasteOnBoard.Model.Config
{
	public enum PredeterminedQuestionType
	{
		None,
		Full,
		Custom,
	}
}
