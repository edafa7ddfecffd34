/*
 * Static helpers that write text to a TextWriter as HTML-encoded, attribute-encoded or decoded
 * output.
 */
namespace Dalvaria.WasteOnBoard.Util.Network
{
	using System.Collections;
	using System.IO;

	/// <summary>
	/// Only static members, so the class is never instantiated for use.
	/// </summary>
	public sealed class HttpUtility
	{
		// Fields
		private const string _hex = "0123456789ABCDEF";
		private const string _chars = "<>;:.?=&@*+%/\\";
		private static Hashtable entities;
		private static char[] hexChars;

		// Static constructor
		static HttpUtility()
		{
		}

		public static void HtmlAttributeEncode(string s, TextWriter output)
		{
		}

		public static void HtmlDecode(string s, TextWriter output)
		{
		}

		public static void HtmlEncode(string s, TextWriter output)
		{
		}
	}
}
