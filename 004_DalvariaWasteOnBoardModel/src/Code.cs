namespace Dalvaria.WasteOnBoard.Model
{
	/// <summary>
	/// Serializable id and description pair; IsCustom marks a code not from a fixed list.
	/// </summary>
	[System.Serializable]
	public class Code
	{
		public Code()
		{
		}

		public Code(string id, string desc)
		{
		}

		public bool IsCustom;
		public string Id;
		public string Description;
	}
}
