namespace WasteOnBoard.Util
{
	public static partial class MyHelper
	{
		/// <summary>
		/// The path of a skin image in the app's image folder.
		/// </summary>
		public static string SkinFilePath(string fileName)
		{
			return System.IO.Path.Combine("Images", fileName);
		}
	}
}
