using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using Dalvaria.WasteOnBoard.Model;
using UIKit;
using CoreGraphics;
using Dalvaria.WasteOnBoard.Model.Attachment;
using Dalvaria.WasteOnBoard.Model.Bulk;
using Dalvaria.WasteOnBoard.Model.BinTracking;


namespace Dalvaria.WasteOnBoard.DataAccess {
    /// <summary>
    /// Build payment details.
    /// </summary>
    public class HtmlPaymentDetailBuilder {
        /// <summary>
        /// Whether the page ends with who signed (the name printed), once the job is signed.
        /// </summary>
        public System.Boolean ShowSignature { get; set; }
        /// <summary>
        /// Shared by all instances; as it stands it holds null.
        /// </summary>
        private static readonly System.String LogSource = null;

        /// <summary>
        /// What the customer pays: the job's price with its misc charges.
        /// </summary>
        public static double TotalOf(Job job) {
            return job.PayTotalPrice + (job.MiscCharges == null ? 0 : job.MiscCharges.Sum(c => (double)c.TotalAmount));
        }

        /// <summary>
        /// What is still to pay after what was paid before and on site.
        /// </summary>
        public static double DueOf(Job job) {
            return (double)((decimal)TotalOf(job) - (decimal)job.PayAmountHasPaid - (decimal)job.PayAmountOnSite);
        }

        /// <summary>
        /// The page the customer signs for: the job, its price and misc charges, the total, what was
        /// paid (before and on site, with the method) and what is due.
        /// </summary>
        public string Build(Job job) {
            var html = new StringBuilder("<html><body>");
            html.AppendFormat("<h3>{0} {1}</h3><p>{2}</p><table>", Encode(job.JobNumber), Encode(job.CustName), Encode(job.CustAddress1));
            Row(html, "Price", job.PayTotalPrice);
            foreach (var charge in job.MiscCharges ?? new System.Collections.Generic.List<Model.MiscCharge.MiscChargeItem>())
                Row(html, charge.Description, charge.TotalAmount);
            Row(html, "Total", TotalOf(job));
            Row(html, "Paid", job.PayAmountHasPaid);
            if (job.PayAmountOnSite != 0)
                Row(html, "Paid on site (" + job.PayMethodOnSite + ")", job.PayAmountOnSite);
            Row(html, "Due", DueOf(job));
            html.Append("</table>");
            if (ShowSignature && !string.IsNullOrEmpty(job.SignatureStr))
                html.AppendFormat("<p>Signed by {0}</p>", Encode(job.SignatureStr));
            return html.Append("</body></html>").ToString();
        }

        private static void Row(StringBuilder html, string label, double amount) {
            html.AppendFormat("<tr><td>{0}</td><td>{1}</td></tr>", Encode(label), amount.ToString("0.00", CultureInfo.InvariantCulture));
        }

        private static string Encode(string text) {
            return WebUtility.HtmlEncode(text ?? "");
        }
    }
}
