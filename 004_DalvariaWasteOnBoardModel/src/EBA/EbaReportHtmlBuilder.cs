using System;
using System.Diagnostics;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.EBA
{
	/// <summary>
	/// Fills placeholders in an HTML report template from the session and job assigned through the
	/// setters.
	/// </summary>
	public class EbaReportHtmlBuilder
	{
		#region Fields

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private Session _session;
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		private Job _job;

		#endregion

		#region Properties

		public Session Session {set {_session = value;}}

		public Job Job {set {_job = value;}}

		#endregion

		#region Private Methods

		               
		/// <summary>
		/// Only logs; the template passed by ref is left unchanged.
		/// </summary>
		private void FillOrderDetail (ref string template, string jobNumber)
		{
			Logger.Info(LogSource, "Filling Order detail");
		}

		private void FillConsigneeDetail (ref string template, EbaParty party)
		{
		}

		/// <summary>
		/// Replaces every occurrence of the placeholder, not just the first; the value goes in as
		/// raw HTML with no escaping.
		/// </summary>
		private static void FillPlaceholder (ref string template, string placeholder, string value)
		{
			// The doubled braces print literally as "{ }" in the log, so the template body itself
			// is never logged.
			Logger.Info(LogSource, "string FillPlaceholder (ref string template = {{ }}, string placeholder = '{0}', string value = '{1}')", placeholder, value);
			template = template.Replace (placeholder, value);
		}

		/// <summary>
		/// A null, empty or whitespace-only value is replaced by nullText, so the placeholder never
		/// renders as blank.
		/// </summary>
		private static void FillPlaceholder (ref string template, string placeholder, string value, string nullText)
		{
			Logger.Info(LogSource, "string FillPlaceholder (ref string template = {{ }}, string placeholder = '{0}', string value = '{1}', string nullText = '{2}')", placeholder, value, nullText);
			if (string.IsNullOrWhiteSpace (value))
			{
				template = template.Replace (placeholder, nullText);
			}
			else
			{
				template = template.Replace (placeholder, value);
			}
		}

		/// <summary>
		/// With shouldBold set, the chosen text is wrapped in &lt;b&gt;…&lt;/b&gt; before
		/// substitution; a null value still yields "&lt;b&gt;&lt;/b&gt;" as text, but whitespace or
		/// null picks the bolded nullText instead.
		/// </summary>
		private static void FillPlaceholder (ref string template, string placeholder, string value, string nullText, bool shouldBold)
		{
			Logger.Info(LogSource, "string FillPlaceholder (ref string template = {{ }}, string placeholder = '{0}', string value = '{1}', string nullText = '{2}', bool shouldBold = {3})", placeholder, value, nullText, shouldBold);
			if (shouldBold)
			{
				nullText = string.Format ("<b>{0}</b>", nullText);
				var text = string.Format ("<b>{0}</b>", value);
				if (string.IsNullOrWhiteSpace (value))
				{
					template = template.Replace (placeholder, nullText);
				}
				else
				{
					template = template.Replace (placeholder, text);
				}
			}
			else
			{
				// Without bolding this defers to the nullText overload, so blank-value handling
				// stays identical in both paths.
				FillPlaceholder (ref template, placeholder, value, nullText);
			}
		}

		#endregion

		#region Static Fields and Constants

		private const string LogSource = "EbaReportHtmlBuilder";
		private readonly string _unknownString;
		private readonly string _notApplicable;
		/// <summary>
		/// Same literal that the log messages show in place of the template.
		/// </summary>
		private const string FakeInput = "{{ }}";

		#endregion
	}
}
