using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.VIRForm
{
	/// <summary>
	/// The images give the thumbs icon shown for each answer.
	/// </summary>
	public enum Problem
	{
    [SREnumDescription("Ok")]
    [EnumImage("Thumbs-Up.png")]
		Works = 0, //0-based index for question editor cell answer
		[EnumImage("Thumbs-Down.png")]
		[SREnumDescription("Problem")]
		Broken = 2,
	}

	public static class ProblemExtensions
	{
		/// <summary>
		/// The answer as a phrase, e.g. "Lighting: Ok", from the description texts of both enums.
		/// </summary>
		public static string GetPhrase(this Problem problem, VirType type)
		{
			return Describe(type) + ": " + Describe(problem);
		}

		static string Describe(System.Enum value)
		{
			var field = value.GetType().GetField(value.ToString());
			var attribute = field == null ? null : (EnumDescriptionAttribute)System.Attribute.GetCustomAttribute(field, typeof(EnumDescriptionAttribute));
			return attribute != null ? attribute.Text : value.ToString();
		}
	}
}
