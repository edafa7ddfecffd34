/*
 * Picks the app's display language and localizes view text: CurrentLanguage chooses and caches a
 * language from the device preferences, Localize looks a string up through R.SouceGet, and the
 * TranslateView overloads replace controller titles and the text of buttons, search bars and
 * labels with their localized forms.
 */
using System;
using System.Linq;
using Foundation;
using UIKit;
using System.Reflection;
using Dalvaria.WasteOnBoard.Util;


namespace Dalvaria.WasteOnBoard.Model
{
    static class TextLocalizer
    {
		private static readonly Assembly _assembly = typeof(TextLocalizer).GetTypeInfo().Assembly;
		private static string _currentLanguage;
        public static string CurrentLanguage
        {
            get
            {
                // Computed once and cached in the static field, so later changes to the device's
                // preferred languages are not picked up.
                if (_currentLanguage == null)
                {
                    var languages = NSLocale.PreferredLanguages;
                    if (languages.Length == 0)
                        _currentLanguage = "en";
                    else
                    {
                        var available = _assembly.GetManifestResourceNames();
                        // Preferences are tried in order and the first with a bundled EULA
                        // resource wins; e.g. for ["fr", "en"] the name
                        // "languages/fr.lproj/eula-fr.txt" is checked first, and "en" is the
                        // fallback when none matches.
                        for (int i = 0; i < languages.Length; ++i)
                        {
                            string name = "languages/" + languages[i] + ".lproj/eula-" + languages[i] + ".txt";
                            if (available.Contains(name))
                            {
                                _currentLanguage = languages[i];
                                break;
                            }
                        }

                        if (_currentLanguage == null)
                            _currentLanguage = "en";
                    }
                }

                return _currentLanguage;
            }
        }

        /// <summary>
        /// The text in the current language, from the app's string resources.
        /// </summary>
        public static string Localize(this string text)
        {
            return R.SouceGet(text);
        }

        public static void TranslateView(UIViewController viewController, params UIView[] subViews)
        {
            viewController.Title = viewController.Title.Localize();
            // Only the views passed in are translated; the single-view overload does not walk
            // their subviews.
            for (int i = 0; i < subViews.Length; ++i)
                TranslateView(subViews[i]);
        }

        public static void TranslateView(UIView view)
        {
            if (view is UIButton)
            {
                var btn = view as UIButton;
                // Only the Normal-state title is localized and written back.
                btn.SetTitle(btn.Title(UIControlState.Normal).Localize(), UIControlState.Normal);
            }
            else if (view is UISearchBar)
            {
                var sb = view as UISearchBar;
                sb.Placeholder = sb.Placeholder.Localize();
            }
            else if (view is UILabel)
            {
                var lbl = view as UILabel;
                lbl.Text = lbl.Text.Localize();
            }
            else
            {
                view.Description.Localize();
            }
        }
    }
}
