/*
 * Fills an HTML report template for a transport document by replacing fixed placeholders with
 * values taken from an EbaInfo, its parties and a job. Session and Job are both optional: the
 * session serves the route lookup and the job search, and a set Job is used instead of one looked
 * up from the session. Each placeholder is replaced at every occurrence through string.Replace.
 * Empty or whitespace values fall back to "Unknown" or "n/a", and every fill is logged.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Dalvaria.WasteOnBoard.Util;

namespace Dalvaria.WasteOnBoard.Model.EBA
{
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

		#region Public Methods

		/// <summary>
		/// The report of the transport document: the template's placeholders ({DOCUMENT_NR},
		/// {WASTE_FLOW_NR}, {WASTE_DESCRIPTION}, {ROUTE}, {STATUS}, {CONSIGNOR}, {CONSIGNOR_ADDRESS},
		/// {CONSIGNEE}, {CONSIGNEE_ADDRESS}, {ORDER_CUSTOMER}, {ORDER_ADDRESS}, {ORDER_SERVICE})
		/// filled from the document and the job it is for (the builder's job, else the document's).
		/// </summary>
		public string Build (string template, EbaInfo info)
		{
			// A document made before the session had its routes learns its route now.
			if (info.RouteCode == null)
				info.UpdateRouteInfo (_session, info.RouteId);
			// Only the document number is wrapped in bold tags, and its fallback text is bolded
			// too.
			FillPlaceholder (ref template, "{DOCUMENT_NR}", info.DocumentNr, _unknownString, true);
			FillPlaceholder (ref template, "{WASTE_FLOW_NR}", info.WfnNr, _unknownString);
			FillPlaceholder (ref template, "{WASTE_DESCRIPTION}", info.General == null ? null : info.General.WasteDescription, _unknownString);
			// The route description is preferred over the route code; when both are empty, "n/a"
			// is used.
			FillPlaceholder (ref template, "{ROUTE}", info.RouteDescription ?? info.RouteCode, _notApplicable);
			// This uses the overload without fallback text because the status value is never
			// empty.
			FillPlaceholder (ref template, "{STATUS}", info.IsActive ? "Active" : "Not active");
			FillPlaceholder (ref template, "{CONSIGNOR}", info.Consigner == null ? null : info.Consigner.Description, _unknownString);
			FillPlaceholder (ref template, "{CONSIGNOR_ADDRESS}", info.Consigner == null ? null : info.Consigner.DisplayAddress, _unknownString);
			FillConsigneeDetail (ref template, info.Consignee);
			FillOrderDetail (ref template, _job == null ? info.JobNumber : _job.JobNumber);
			return template;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// The customer, address and service of the session's job with that number; not applicable
		/// to a route's document.
		/// </summary>
		private void FillOrderDetail (ref string template, string jobNumber)
		{
			Logger.Info(LogSource, "Filling Order detail");
			// When a builder job is set, it is used as is and jobNumber is ignored. Otherwise the
			// first session job with an equal number is used, or none when the number or the
			// session is null.
			var job = _job ?? (jobNumber == null || _session == null ? null : _session.Jobs.FirstOrDefault (j => j.JobNumber == jobNumber));
			FillPlaceholder (ref template, "{ORDER_CUSTOMER}", job == null ? null : job.CustName, _notApplicable);
			// Trim drops the joining space when one part is empty. For example, address "Main 1"
			// with an empty city gives "Main 1". When both parts are empty, the result is empty
			// and falls back to "n/a".
			FillPlaceholder (ref template, "{ORDER_ADDRESS}", job == null ? null : (job.CustAddress1 + " " + job.CustCity).Trim (), _notApplicable);
			FillPlaceholder (ref template, "{ORDER_SERVICE}", job == null ? null : job.ServiceDescription, _notApplicable);
		}

		/// <summary>
		/// The party the waste goes to: its name and address.
		/// </summary>
		private void FillConsigneeDetail (ref string template, EbaParty party)
		{
			FillPlaceholder (ref template, "{CONSIGNEE}", party == null ? null : party.Description, _unknownString);
			FillPlaceholder (ref template, "{CONSIGNEE_ADDRESS}", party == null ? null : party.DisplayAddress, _unknownString);
		}

		/// <summary>
		/// The value is inserted as given; string.Replace with a null value removes the
		/// placeholder. The template must not be null.
		/// </summary>
		private static void FillPlaceholder (ref string template, string placeholder, string value)
		{
			// The template itself is not logged; the doubled braces print a literal "{ }".
			Logger.Info(LogSource, "string FillPlaceholder (ref string template = {{ }}, string placeholder = '{0}', string value = '{1}')", placeholder, value);
			template = template.Replace (placeholder, value);
		}

		private static void FillPlaceholder (ref string template, string placeholder, string value, string nullText)
		{
			Logger.Info(LogSource, "string FillPlaceholder (ref string template = {{ }}, string placeholder = '{0}', string value = '{1}', string nullText = '{2}')", placeholder, value, nullText);
			// A whitespace-only value counts as missing, so " " becomes the fallback text.
			if (string.IsNullOrWhiteSpace (value))
			{
				template = template.Replace (placeholder, nullText);
			}
			else
			{
				template = template.Replace (placeholder, value);
			}
		}

		private static void FillPlaceholder (ref string template, string placeholder, string value, string nullText, bool shouldBold)
		{
			Logger.Info(LogSource, "string FillPlaceholder (ref string template = {{ }}, string placeholder = '{0}', string value = '{1}', string nullText = '{2}', bool shouldBold = {3})", placeholder, value, nullText, shouldBold);
			// Bolding wraps whichever text is used; for example, "42" becomes <b>42</b> and a
			// missing value becomes <b>Unknown</b>.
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
				// Without bolding, this behaves exactly like the four-argument overload.
				FillPlaceholder (ref template, placeholder, value, nullText);
			}
		}

		#endregion

		#region Static Fields and Constants

		private const string LogSource = "EbaReportHtmlBuilder";
		private readonly string _unknownString = "Unknown";
		private readonly string _notApplicable = "n/a";
		private const string FakeInput = "{{ }}";

		#endregion
	}
}
