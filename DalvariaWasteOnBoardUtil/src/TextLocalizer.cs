/*
 * Translates the text shown in UIKit views. After the language setting changes, the next call
 * rebuilds one translation table per loaded assembly from its embedded resource for that language.
 * Each table then walks a view and all its subviews. It replaces text in labels, text fields,
 * button titles and toolbar items wherever TryTranslate finds the text in the given group. The
 * table is picked by assembly name; the shorter overloads use the assembly that called them and no
 * group.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UIKit;
using System.IO;
using ObjCRuntime;
using Foundation;
using System.Linq;

namespace Dalvaria.WasteOnBoard.Util
{
	public static class TextLocalizer
	{
		private static string _currentLanguage;

		public static void TranslateView(UIViewController controller)
		{
			// GetCallingAssembly here names the code that called this overload, which is why both
			// short overloads call it themselves.
			TranslateView(Assembly.GetCallingAssembly(), controller.View, null);
		}

		public static void TranslateView(UIView view)
		{
			TranslateView(Assembly.GetCallingAssembly(), view, null);
		}

		public static void TranslateView(Assembly a, UIView view, string group)
		{
			AssemblyTranslation trans;
			// Compared ordinally with the cached language, which is null at first, so the first
			// call always builds the tables.
			if (!String.Equals(_currentLanguage, CommonUtilSettings.Default.Language.ToString(), StringComparison.Ordinal))
			{
				m_asmTrans.Clear();

				// An assembly is skipped when it is generated at run time (it has no resources), or
				// its name starts with one of these prefixes or equals one of these names.
				var builtinNamespaces = new[] { "MonoTouch", "System", "Mono" };
				var builtinAssemblies = new[] { "mscorlib", "CfNetwork", "Xamarin.iOS", "MonoTouch.Dialog-1" };
				var interestingAssemblies = AppDomain.CurrentDomain.GetAssemblies().Where(arg => !arg.IsDynamic &&
				                   !builtinNamespaces.Any(n => arg.GetName().Name.StartsWith(n)) &&
				                   !builtinAssemblies.Contains(arg.GetName().Name));
				foreach (var asm in interestingAssemblies)
				{
					// Tables are keyed by the assembly's simple name, replacing any earlier table
					// of that name.
					trans = m_asmTrans[asm.GetName().Name] = new AssemblyTranslation(asm.GetName().Name, CommonUtilSettings.Default.Language.ToString());
					// May or may not have a translation
					if (null != trans) {
						// For an assembly named App and language De, the resource sought is
						// "App.i18n.De.resx".
						using (Stream stream = asm.GetManifestResourceStream(asm.GetName().Name + ".i18n." + CommonUtilSettings.Default.Language + ".resx")) {
							trans.LoadTranslations(stream);
						}
					}
				}
				_currentLanguage = CommonUtilSettings.Default.Language.ToString();

			}
			// A view from an assembly that has no table is left unchanged.
			if (!m_asmTrans.TryGetValue(a.GetName().Name, out trans))
				return;
			trans.TranslateView(view, group);
		}

		private static readonly Dictionary<string, AssemblyTranslation> m_asmTrans =
			 new Dictionary<string, AssemblyTranslation>();
	}

	#region AssemblyTranslation class
	internal partial class AssemblyTranslation
	{
		const string DefaultGroup = "(default group)";
		Dictionary<string, Dictionary<string, string>> _translations = new Dictionary<string, Dictionary<string, string>>();
		readonly Dictionary<Type, Action<UIView, string>> _translators = new Dictionary<Type, Action<UIView, string>>();

		public AssemblyTranslation(string name, string language)
		{
			AssemblyName = name;
			Language = language;

			AddTranslator<UILabel>((UILabel view, string group) => {


				// Empty text is skipped, and text with no translation is left as it is; the other
				// translators follow the same rule.
				if (String.IsNullOrEmpty(view.Text))
					return;

				string trans;
				if (!TryTranslate(view.Text, group, out trans))
					return;

				view.Text = trans;
			});

			AddTranslator<UITextField>((UITextField view, string group) => {
				if (String.IsNullOrEmpty(view.Text))
					return;

				string trans;
				if (!TryTranslate(view.Text, group, out trans))
					return;

				view.Text = trans;
			});

			AddTranslator<UIButton>((UIButton view, string group) => {
				var label = view.TitleLabel;
				if (label == null || String.IsNullOrEmpty(label.Text))
					return;


				string trans;
				if (!TryTranslate(label.Text, group, out trans))
					return;

				// Only the title for the Normal state is set; titles for other states stay as they
				// were.
				view.SetTitle(trans, UIControlState.Normal);
			});

			AddTranslator<UIToolbar>((UIToolbar view, string group) => {
				if (view.Items == null)
					return;

				foreach (UIBarButtonItem item in view.Items)
				{
					string trans;
					// Items without a title are skipped; the other items on the toolbar are still
					// translated.
					if (null == item.Title || !TryTranslate(item.Title, group, out trans))
						continue;

					item.Title = trans;

				}
			});


		}

		public string AssemblyName { get; private set; }

		public string Language { get; private set; }

		public void LoadTranslations(Stream stream)
		{
			DoTranslations(stream);
		}

		void AddTranslator<T>(Action<T, string> translator)
			where T : UIView
		{
			// Wraps the typed translator in a UIView signature with a cast. Dictionary.Add throws
			// on a second translator for the same type, so each view type has exactly one.
			_translators.Add(typeof(T), (UIView view, string group) => { translator((T)view, group); });
		}

		public void TranslateView(UIView view, string group)
		{
			Action<UIView, string> translator;
			// Lookup uses the exact runtime type, so subclasses of the registered views are not
			// translated. The subviews are translated after the view.
			if (_translators.TryGetValue(view.GetType(), out translator))
				translator(view, group);

			foreach (UIView subview in view.Subviews)
				TranslateView(subview, group);
		}

		private static readonly string LogSource = null;
	}
	#endregion
}
