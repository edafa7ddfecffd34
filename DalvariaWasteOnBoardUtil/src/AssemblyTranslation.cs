using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Dalvaria.WasteOnBoard.Util
{
	/// <summary>
	/// The translations of one assembly, read from its .resx resource: each data entry's name is
	/// the original text and its value the translation; its comment, if any, names the group.
	/// </summary>
	internal partial class AssemblyTranslation
	{
		private void DoTranslations(Stream stream)
		{
			_translations.Clear();
			if (stream == null)
				return;
			foreach (XElement data in XDocument.Load(stream).Root.Elements("data")) {
				string name = (string) data.Attribute("name");
				string value = (string) data.Element("value");
				if (name == null || value == null)
					continue;
				string group = (string) data.Element("comment") ?? DefaultGroup;
				Dictionary<string, string> texts;
				if (!_translations.TryGetValue(group, out texts))
					_translations[group] = texts = new Dictionary<string, string>();
				texts[name] = value;
			}
		}

		/// <summary>
		/// Looks the text up in the group first, then in the default group.
		/// </summary>
		public bool TryTranslate(string text, string group, out string translation)
		{
			Dictionary<string, string> texts;
			translation = null;
			if (group != null && _translations.TryGetValue(group, out texts) && texts.TryGetValue(text, out translation))
				return true;
			return _translations.TryGetValue(DefaultGroup, out texts) && texts.TryGetValue(text, out translation);
		}
	}
}
