using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Foundation;
using Xunit;

namespace WasteOnBoard.Tests.App
{
	public class AppTextsTests
	{
		const string Str = "\"((?:[^\"\\\\]|\\\\.)*)\"";

		/// <summary>
		/// The keys of the code's text look-ups: the literals of the first argument (each literal of a
		/// choice) given to R.SouceGet, NSBundle.LocalizedString, Resources.GetString,
		/// TextConstants.GetText and GetFormattedText and SREnumDescription, the key constants of
		/// Resources.Ids and TextConstants, and the GROUP.KEY pairs of LanguageHelper.Text.
		/// </summary>
		static IEnumerable<string> KeysTheCodeUses(string root)
		{
			var call = new Regex(@"(?:R\.SouceGet|\bLocalizedString|Resources\.GetString|TextConstants\.Get(?:Formatted)?Text|SREnumDescription)\s*\(");
			var literal = new Regex(Str);
			var group = new Regex(@"LanguageHelper\.Text\s*\(\s*Language\.namedText\.(\w+)\s*,\s*Language\.textKey\.(\w+)");
			var constant = new Regex(@"const string \w+ = " + Str);
			foreach (var dir in Directory.GetDirectories(root, "0*"))
				foreach (var file in Directory.GetFiles(Path.Combine(dir, "src"), "*.cs", SearchOption.AllDirectories)) {
					var code = File.ReadAllText(file);
					foreach (Match m in call.Matches(code))
						for (int i = m.Index + m.Length, depth = 0; i < code.Length; i++) {
							// up to the end of the first argument; a literal in a nested call or joined to
							// others is not a key
							if (code[i] == '"') {
								var text = literal.Match(code, i);
								if (depth == 0 && code.Substring(0, i).TrimEnd().Last() != '+' && code.Substring(i + text.Length).TrimStart()[0] != '+')
									yield return Regex.Unescape(text.Groups[1].Value);
								i += text.Length - 1;
							} else if (code[i] == '(')
								depth++;
							else if (code[i] == ')' && depth-- == 0 || code[i] == ',' && depth == 0)
								break;
						}
					foreach (Match m in group.Matches(code))
						yield return m.Groups[1].Value + "." + m.Groups[2].Value;
					if (file.EndsWith("Resources.cs") || file.EndsWith("TextConstants.cs"))
						foreach (Match m in constant.Matches(code))
							yield return Regex.Unescape(m.Groups[1].Value);
				}
		}

		[Fact]
		public void EveryKeyTheCodeUsesHasAnEnglishText()
		{
			var root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "WasteOnBoard.sln")))
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));

			var keys = KeysTheCodeUses(root).Distinct().ToList();
			Assert.Contains("view_title_login", keys);
			var missing = keys.Where(key => NSBundle.MainBundle.LocalizedString(key, "\0", null) == "\0").ToList();
			Assert.True(missing.Count == 0, "No English text for: " + string.Join(" | ", missing));
		}
	}
}
