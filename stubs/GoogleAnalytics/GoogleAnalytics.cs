// Stand-in for the Google Analytics iOS library (namespace GoogleAnalytics.iOS): a tracker that
// keeps the fields set on it and prints one line for each hit it is asked to send.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GoogleAnalytics.iOS
{
	public partial class GAI
	{
		public static GAI SharedInstance { get; } = new GAI ();

		public GAITracker DefaultTracker { get; set; } = new GAITracker ();
	}

	public static partial class GAIConstants
	{
		public const string ScreenName = "&cd";
	}

	public partial class GAITracker
	{
		readonly Dictionary<string, string> m_fields = new Dictionary<string, string> ();

		public void Set (string parameterName, string value)
		{
			m_fields[parameterName] = value;
		}

		public string Get (string parameterName)
		{
			string value;
			return m_fields.TryGetValue (parameterName, out value) ? value : null;
		}

		/// <summary>Sends a hit: the tracker's fields, then the hit's own.</summary>
		public void Send (Dictionary<string, string> parameters)
		{
			var hit = new Dictionary<string, string> (m_fields);
			foreach (var p in parameters)
				hit[p.Key] = p.Value;
			Console.WriteLine ("GAI hit: " + string.Join (", ", hit.Select (p => p.Key + "=" + p.Value)));
		}
	}

	public partial class GAIDictionaryBuilder
	{
		readonly Dictionary<string, string> m_parameters = new Dictionary<string, string> ();

		GAIDictionaryBuilder Add (string key, string value)
		{
			if (value != null)
				m_parameters[key] = value;
			return this;
		}

		public static GAIDictionaryBuilder CreateEvent (string category, string action, string label, string value)
		{
			return new GAIDictionaryBuilder ().Add ("&t", "event").Add ("&ec", category).Add ("&ea", action).Add ("&el", label)
				.Add ("&ev", value);
		}

		public static GAIDictionaryBuilder CreateScreenView ()
		{
			return new GAIDictionaryBuilder ().Add ("&t", "screenview");
		}

		public Dictionary<string, string> Build ()
		{
			return new Dictionary<string, string> (m_parameters);
		}
	}
}
