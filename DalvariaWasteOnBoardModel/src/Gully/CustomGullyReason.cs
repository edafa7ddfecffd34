/*
 * Gully reason with free text in Value; each new Gully starts one of type Other.
 */
namespace Dalvaria.WasteOnBoard.Model.Gully
{
	[System.Serializable]
	public class CustomGullyReason : IGullyReason
	{
		public CustomGullyReason()
		{
		}

		public GullyReasonType Reason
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
