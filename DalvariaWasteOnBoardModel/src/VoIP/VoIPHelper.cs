/*
 * Turns a call method into the app name, store link and URL options used to place a call.
 * CallViewModel's constructor picks one converter per method, and that converter sets all three
 * values. ConvertCallMethod only copies them out through its out parameters.
 */
using System;
using System.Diagnostics;
using Dalvaria.WasteOnBoard.Model.Config;
using Dalvaria.WasteOnBoard.Model.Features;

namespace Dalvaria.WasteOnBoard.Model.VoIP
{
	public static class VoIPHelper
	{
		#region VoIP app helper functions

		/// <summary>
		/// Builds a throwaway model with a fixed number only to read the per-method app name, URL
		/// options and store link; callers should ignore the number inside options.
		/// </summary>
		public static void ConvertCallMethod (CallMethod method, out string appName, out string options, out string appstoreLink)
		{
			// Methods outside Viber, SkypeOut and Skype make this throw
			// ArgumentOutOfRangeException.
			var model = new CallViewModel (method, "6666");
			appName = model.AppName;
			options = model.Options;
			appstoreLink = model.AppStoreUrl;
		}

		#endregion

		#region Internal Classes

		[Serializable]
		public class CallViewModel
		{
			#region Construct

			public CallViewModel (CallMethod method, string phoneNumber)
			{
				// Each case sets all three properties, so a built model never mixes values from
				// two methods.
				switch (method)
				{
				case CallMethod.Viber:
					ConvertToViber (phoneNumber);
					break;

				case CallMethod.SkypeOut:
					ConvertToSkypeOut (phoneNumber);
					break;

				case CallMethod.Skype:
					ConvertToNativeDial (phoneNumber);
					break;

				default:
					// Any other method leaves no usable model, so the constructor throws.
					throw new ArgumentOutOfRangeException ();
				}
			}

			#endregion

			#region Private Methods

			private void ConvertToNativeDial (string phoneNumber)
			{
				AppName = null;
				AppStoreUrl = null;
				Options = "tel://" + phoneNumber;
			}

			private void ConvertToViber (string phoneNumber)
			{
				AppName = "viber";
				// An empty string, unlike the native dial case, which leaves the store link null.
				AppStoreUrl = "";
				Options = "viber://call?number=" + phoneNumber;
			}

			/// <summary>
			/// Example: "6666" gives "skype:6666?call".
			/// </summary>
			private void ConvertToSkypeOut (string phoneNumber)
			{
				AppName = "skype";
				AppStoreUrl = "";
				Options = "skype:" + phoneNumber + "?call";
			}

			#endregion

			#region Properties

			[DebuggerBrowsable (DebuggerBrowsableState.Never)] private string _appName;
			[DebuggerBrowsable (DebuggerBrowsableState.Never)] private string _options;
			[DebuggerBrowsable (DebuggerBrowsableState.Never)] private string _appStoreUrl;

			/// <summary>
			/// The setters are private, so only the converters in this class assign these values.
			/// </summary>
			public string AppName {get {return _appName;} private set {_appName = value;}}

			public string AppStoreUrl {get {return _appStoreUrl;} private set {_appStoreUrl = value;}}

			public string Options {get {return _options;} private set {_options = value;}}

			#endregion
		}

		#endregion
	}
}
