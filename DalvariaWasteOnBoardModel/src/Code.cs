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
			Id = id;
			Description = desc;
		}

		public bool IsCustom;
		public string Id;
		public string Description;

		/// <summary>
		/// More about the code from its list, e.g. a bin type's "Standard".
		/// </summary>
		public System.Collections.Generic.Dictionary<string, string> ExtraInfo = new System.Collections.Generic.Dictionary<string, string>();

		public override string ToString()
		{
			return Description;
		}
	}
}
