/*
 * Gully reason from the fixed list; Gully.AddReason adds each one already marked as selected.
 */
namespace Dalvaria.WasteOnBoard.Model.Gully
{
	[System.Serializable]
	public class GullyReason : IGullyReason
	{
		public GullyReason()
		{
		}

		public GullyReasonType Reason
		{
			get;
			set;
		}

		public bool IsSelected
		{
			get;
			set;
		}

		public string Description
		{
			get;
		}
	}
}
