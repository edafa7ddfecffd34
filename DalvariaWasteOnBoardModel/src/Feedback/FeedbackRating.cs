/*
 * Five-step feedback scale, 1 to 5, with 0 marking Invalid.
 */
namespace Dalvaria.WasteOnBoard.Model.Feedback
{
	public enum FeedbackRating
	{    
		Invalid = 0,
		VeryBad = 1,
		Bad = 2,
		Mediocre = 3,
		Good = 4,
		VeryGood = 5
	}
}
