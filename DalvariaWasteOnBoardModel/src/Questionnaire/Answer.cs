/*
 * A question's answer at an index; the index-and-value constructor puts the one string in both
 * Value and Description.
 */
namespace Dalvaria.WasteOnBoard.Model.Questionnaire
{
	[System.Serializable]
	public class Answer
	{
		public Answer()
		{
		}

		public Answer(int index, string value)
		{
			Index = index;
			Value = Description = value;
		}

		public int Index
		{
			get;
			set;
		}

		public string Description
		{
			get;
			set;
		}

		public string Value
		{
			get;
			set;
		}
	}
}
