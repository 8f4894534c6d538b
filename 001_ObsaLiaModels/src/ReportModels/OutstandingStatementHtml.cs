/*
 * Turns outstanding-document rows into one printable HTML page that holds one or more balance
 * statements. Build groups the rows by client group or by party and calls Writer.Statement once
 * per group. Each call appends to the same StringBuilder, in order: a company header, the
 * recipient and info block, the document tables, the ageing summary and totals, a note and a
 * footer. Labels go through the options' Translate via L and values through E for HTML encoding.
 * Amounts and dates are formatted with the invariant culture.
 */
using System.Net;
using System.Text;
using ObsaLia.Models.MasterModels;

namespace ObsaLia.Models.ReportModels;

public static class OutstandingStatementHtml
{
    /// <summary>Print stylesheet embedded in every statement document.</summary>
    private const string PrintCss =
        "@page{size:A4;margin:12mm}body{font-family:'Segoe UI',Arial,sans-serif;color:#101828;font-size:11px;margin:0}.doc{page-break-after:always}.doc:last-child{page-break-after:auto}" +
        "table{border-collapse:collapse}.co{width:100%;border-bottom:2px solid #101828;margin-bottom:10px}.co td{vertical-align:top;padding-bottom:8px}.logo{width:90px}.logo img{max-width:80px;max-height:70px}" +
        ".coname{font-size:16px;font-weight:700}.ar{direction:rtl}.ln{font-size:10.5px;color:#344054}.ln span{color:#667085}" +
        ".title{text-align:center;font-size:15px;font-weight:700;text-transform:uppercase;letter-spacing:.05em;margin:6px 0 10px}" +
        ".meta{width:100%;margin-bottom:12px}.meta td{vertical-align:top}.to{width:58%;border:1px solid #d0d5dd;padding:8px}" +
        ".lbl{font-size:9px;text-transform:uppercase;color:#667085;letter-spacing:.06em}.name{font-size:13px;font-weight:600;margin:2px 0}" +
        ".info{padding-inline-start:12px}.info table{width:100%}.info th{text-align:start;font-weight:400;color:#667085;padding:3px 6px;border-bottom:1px solid #e4e7ec}" +
        ".info td{text-align:end;padding:3px 6px;border-bottom:1px solid #e4e7ec;font-weight:600}.info .due th,.info .due td{font-size:12px;font-weight:700;color:#101828;background:#f2f4f7}" +
        ".member{font-size:12px;font-weight:700;margin:12px 0 4px;border-bottom:1px solid #98a2b3}.member span{font-weight:400;color:#667085}.sec{font-weight:700;margin:12px 0 4px}" +
        ".lines{width:100%;margin-bottom:6px}.lines th{text-align:start;font-size:9px;text-transform:uppercase;color:#475467;padding:5px;border-top:1px solid #98a2b3;border-bottom:1px solid #98a2b3;background:#f2f4f7}" +
        ".lines td{padding:4px 5px;border-bottom:1px solid #e4e7ec;vertical-align:top}.n{text-align:end;white-space:nowrap}.b{font-weight:700}.od{color:#b42318;font-weight:600}" +
        ".sub{display:block;font-size:8.5px;color:#98a2b3}.lines tfoot td{font-weight:700;border-top:1px solid #101828;border-bottom:2px solid #101828}" +
        ".aging{width:100%;margin-top:14px;table-layout:fixed}.aging th{font-size:9px;text-transform:uppercase;color:#475467;background:#f2f4f7;border:1px solid #d0d5dd;padding:4px}.aging td{text-align:center;border:1px solid #d0d5dd;padding:5px}" +
        ".totals{margin-top:10px;margin-inline-start:auto;min-width:45%}.totals th{text-align:start;font-weight:400;padding:4px 8px}.totals td{text-align:end;padding:4px 8px;white-space:nowrap}" +
        ".totals .net th,.totals .net td{font-size:13px;font-weight:700;border-top:1px solid #101828;border-bottom:3px double #101828}" +
        ".note{margin-top:16px;font-size:9.5px;color:#667085}.foot{margin-top:8px;font-size:9px;color:#98a2b3;display:flex;justify-content:space-between}" +
        "thead{display:table-header-group}tr{page-break-inside:avoid}";

    /// <summary>
    /// Returns English text; callers pass it through the translator before encoding it.
    /// </summary>
    public static string Title(bool isPayables) =>
        isPayables ? "Statement of Outstanding Bills" : "Statement of Outstanding Invoices";

    /// <summary>
    /// GroupBy keeps keys in order of first appearance and keeps row order inside each group, so
    /// statements follow the input order. With no rows, the result is a page with an empty body. In
    /// group mode the statement name comes from the group's first row, and a null name becomes
    /// empty. In party mode the first row supplies the party details.
    /// </summary>
    public static string Build(IEnumerable<OutstandingStatementRow> rows, OutstandingStatementPrintOptions o)
    {
        var w = new Writer(o);
        var list = rows.ToList();
        var sb = w.Sb;
        // When IsRtl is set, the whole page is marked right-to-left with Arabic as its language.
        sb.Append("<!doctype html><html").Append(o.IsRtl ? " dir=\"rtl\" lang=\"ar\"" : "")
          .Append("><head><meta charset=\"utf-8\"><title>").Append(E(w.L(Title(o.IsPayables))))
          .Append("</title><style>").Append(PrintCss).Append("</style></head><body>");
        if (o.GroupMode)
        {
            foreach (var g in list.GroupBy(r => r.GroupId))
                w.Statement(g.ToList(), g.First().GroupName ?? "", null);
        }
        else
        {
            foreach (var g in list.GroupBy(r => r.PartyId))
                w.Statement(g.ToList(), null, g.First());
        }
        sb.Append("</body></html>");
        return sb.ToString();
    }

    /// <summary>
    /// Maps null to an empty string before HTML-encoding, so any value appended through it shows as
    /// literal text.
    /// </summary>
    private static string E(string? s) => WebUtility.HtmlEncode(s ?? "");

    /// <summary>Writes one statement per call into a shared buffer.</summary>
    private sealed class Writer(OutstandingStatementPrintOptions o)
    {
        public readonly StringBuilder Sb = new();
        /// <summary>
        /// Documents compares each row's DocType with this; only rows of another type get a small
        /// type caption under the number.
        /// </summary>
        private string DocLabel => o.IsPayables ? "Bill" : "Invoice";
        /// <summary>
        /// The width is clamped to at least 1 day. With AgingInterval 15 the labels are Current,
        /// 1-15, 16-30, 31-45 and &gt; 45 Days. With 0 or a negative value they become 1-1, 2-2,
        /// 3-3 and &gt; 3. Summary pairs index b with rows whose Bucket equals b.
        /// </summary>
        private string[] BucketLabels
        {
            get
            {
                var d = Math.Max(1, o.AgingInterval);
                return ["Current", $"1-{d} Days", $"{d + 1}-{d * 2} Days", $"{d * 2 + 1}-{d * 3} Days", $"> {d * 3} Days"];
            }
        }
        public string L(string english) => o.Translate(english);
        /// <summary>
        /// The format string is translated first and then filled in with the invariant culture; the
        /// arguments themselves are not translated.
        /// </summary>
        private string L(string format, params object?[] args) => string.Format(
            System.Globalization.CultureInfo.InvariantCulture, o.Translate(format), args);
        /// <summary>
        /// With AmountDecimals 2, 1234.5 prints as "1,234.50" and -300 as "-300.00".
        /// </summary>
        private string M(decimal v) => v.ToString("N" + o.AmountDecimals, System.Globalization.CultureInfo.InvariantCulture);
        private static string D(DateTime? d) => d?.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) ?? "";
        /// <summary>
        /// Zero counts as the due/payable case. Callers print Math.Abs of the amount, so the sign
        /// is carried only by the wording.
        /// </summary>
        private string NetLabel(decimal total) => o.IsPayables
            ? (total >= 0 ? "Total Payable to You" : "Balance in Our Favour")
            : (total >= 0 ? "Total Amount Due" : "Credit in Your Favour");

        /// <summary>
        /// A non-null party means a single-party statement; a null party means a group statement
        /// named by groupName.
        /// </summary>
        public void Statement(List<OutstandingStatementRow> rows, string? groupName, OutstandingStatementRow? party)
        {
            Sb.Append("<div class=\"doc\">");
            CompanyHeader();
            // Credit rows are included in this sum. As the credit tables print -Balance as unused,
            // credits carry negative balances, so open 1000 and credit -300 give a total of 700.
            // That equals the net Summary computes later.
            var total = rows.Sum(r => r.Balance);
            Sb.Append("<div class=\"title\">").Append(E(L(OutstandingStatementHtml.Title(o.IsPayables)))).Append("</div>");
            Sb.Append("<table class=\"meta\"><tr><td class=\"to\"><div class=\"lbl\">").Append(E(L(o.IsPayables ? "To (Supplier)" : "To (Customer)"))).Append("</div>");
            if (party != null)
            {
                Sb.Append("<div class=\"name\">").Append(E(party.PartyName)).Append("</div>");
                if (!string.IsNullOrWhiteSpace(party.PartyRegionalName))
                    Sb.Append("<div class=\"name ar\">").Append(E(party.PartyRegionalName)).Append("</div>");
                Line(L("Code"), party.PartyCode);
                Line(null, party.PartyAddress);
                Line(L("VAT No."), party.PartyVatRegNo);
                Line(L("Attn"), party.PartyContact);
                Line(L("Phone"), party.PartyPhone);
                Line(L("Email"), party.PartyEmail);
            }
            else
            {
                Sb.Append("<div class=\"name\">").Append(E(groupName)).Append("</div>");
                // Shows how many distinct parties the group's rows span, e.g. "3 account(s)".
                Line(L("Client Group"), L("{0} account(s)", rows.Select(r => r.PartyId).Distinct().Count()));
            }
            Sb.Append("</td><td class=\"info\"><table>");
            Sb.Append("<tr><th>").Append(E(L("Statement Date"))).Append("</th><td>").Append(E(D(o.AsOfDate))).Append("</td></tr>");
            Sb.Append("<tr><th>").Append(E(L("Currency"))).Append("</th><td>").Append(E(o.CurrencyCode)).Append("</td></tr>");
            // Only non-credit rows count as open documents.
            Sb.Append("<tr><th>").Append(E(L("Open Documents"))).Append("</th><td>").Append(rows.Count(r => !r.IsCredit)).Append("</td></tr>");
            Sb.Append("<tr class=\"due\"><th>").Append(E(L(NetLabel(total)))).Append("</th><td>").Append(E(M(Math.Abs(total)))).Append("</td></tr>");
            Sb.Append("</table></td></tr></table>");

            if (party != null)
            {
                Documents(rows);
            }
            else
            {
                // In group mode each member party gets a heading with its name and optional code,
                // then its own open and credit tables.
                foreach (var g in rows.GroupBy(r => r.PartyId))
                {
                    var first = g.First();
                    Sb.Append("<div class=\"member\">").Append(E(first.PartyName));
                    if (!string.IsNullOrWhiteSpace(first.PartyCode))
                        Sb.Append(" <span>(").Append(E(first.PartyCode)).Append(")</span>");
                    Sb.Append("</div>");
                    Documents(g.ToList());
                }
            }
            Summary(rows);
            Sb.Append("<div class=\"note\">").Append(E(L("Please check this statement against your records and let us know of any difference. Payments made after the statement date are not shown."))).Append("</div>");
            // The generation time uses a fixed day/month/year 24-hour format. The company name
            // falls back to FallbackCompanyName when no company is set.
            Sb.Append("<div class=\"foot\"><span>").Append(E(L("Generated {0} by {1}",
                o.GeneratedAt.ToString("dd/MM/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture),
                o.GeneratedBy))).Append("</span><span>")
              .Append(E(o.Company?.Name ?? o.FallbackCompanyName)).Append("</span></div>");
            Sb.Append("</div>");
        }

        /// <summary>
        /// Blank or null values print nothing, so missing party or company fields leave no empty
        /// lines. A null label prints the value alone, as used for addresses.
        /// </summary>
        private void Line(string? label, string? value)
        {
            if (string.IsNullOrWhiteSpace(value)) return;
            Sb.Append("<div class=\"ln\">");
            if (label != null) Sb.Append("<span>").Append(E(label)).Append(":</span> ");
            Sb.Append(E(value)).Append("</div>");
        }

        /// <summary>
        /// The logo is embedded as a base64 data URI declared as PNG and is left out when missing
        /// or zero-length. The name prefers CompanyRegName, then Name, then the fallback.
        /// </summary>
        private void CompanyHeader()
        {
            var co = o.Company;
            Sb.Append("<table class=\"co\"><tr>");
            var logo = co?.LogoImage;
            if (logo is { Length: > 0 })
                Sb.Append("<td class=\"logo\"><img src=\"data:image/png;base64,")
                  .Append(Convert.ToBase64String(logo)).Append("\" /></td>");
            Sb.Append("<td><div class=\"coname\">").Append(E(co?.CompanyRegName ?? co?.Name ?? o.FallbackCompanyName)).Append("</div>");
            if (!string.IsNullOrWhiteSpace(co?.CompanyRegRegionalName))
                Sb.Append("<div class=\"coname ar\">").Append(E(co.CompanyRegRegionalName)).Append("</div>");
            // A non-blank NationalAddress takes precedence over CompanyAddress.
            var address = co == null ? null : (string.IsNullOrWhiteSpace(co.NationalAddress) ? co.CompanyAddress : co.NationalAddress);
            Line(null, address);
            Line(L("VAT No."), co?.CompanyVatRegNumber);
            Line(L("CR No."), co?.CompanyRegNumber);
            Sb.Append("</td></tr></table>");
        }

        /// <summary>
        /// Splits rows into open documents and credits, each printed in its own table only when
        /// non-empty. The write-off column appears only if some open row has a non-zero write-off.
        /// The header, body and footer all test the same flag, so their column counts stay equal.
        /// </summary>
        private void Documents(List<OutstandingStatementRow> rows)
        {
            var openRows = rows.Where(r => !r.IsCredit).ToList();
            var creditRows = rows.Where(r => r.IsCredit).ToList();
            var showWriteOff = openRows.Any(r => r.WriteOff != 0);
            // Zero amounts print as "-" in the row cells; the footer totals always print the
            // number.
            string Amt(decimal v) => v != 0 ? E(M(v)) : "-";

            if (openRows.Count > 0)
            {
                // Six text columns come before Amount, which the footer's colspan of 6 relies on
                // to line the totals up under Amount.
                Sb.Append("<table class=\"lines\"><thead><tr>")
                  .Append(H("Date")).Append(H(o.IsPayables ? "Bill #" : "Invoice #")).Append(H(o.IsPayables ? "Your Ref #" : "Your PO / Ref #")).Append(H("Due Date"))
                  .Append(H("Age (Days)", true)).Append(H("Overdue (Days)", true))
                  .Append(H("Amount", true)).Append(H("Paid", true)).Append(H("Credits Applied", true));
                if (showWriteOff) Sb.Append(H("Write-off", true));
                Sb.Append(H("Balance", true)).Append("</tr></thead><tbody>");
                foreach (var r in openRows)
                {
                    Sb.Append("<tr><td>").Append(E(D(r.VchDateTime))).Append("</td>")
                      .Append("<td>").Append(E(r.FullVchNo));
                    if (r.DocType != DocLabel) Sb.Append("<span class=\"sub\">").Append(E(L(r.DocType))).Append("</span>");
                    Sb.Append("</td><td>").Append(E(r.RefNumber)).Append("</td>")
                      .Append("<td>").Append(E(D(r.DueDate))).Append("</td>")
                      .Append("<td class=\"n\">").Append(r.AgeDays).Append("</td>")
                      .Append("<td class=\"n").Append(r.DaysOverdue > 0 ? " od" : "").Append("\">")
                      .Append(r.DaysOverdue > 0 ? r.DaysOverdue.ToString(System.Globalization.CultureInfo.InvariantCulture) : "-").Append("</td>")
                      .Append("<td class=\"n\">").Append(E(M(r.Amount))).Append("</td>")
                      .Append("<td class=\"n\">").Append(Amt(r.Paid)).Append("</td>")
                      .Append("<td class=\"n\">").Append(Amt(r.CreditApplied)).Append("</td>");
                    if (showWriteOff) Sb.Append("<td class=\"n\">").Append(Amt(r.WriteOff)).Append("</td>");
                    Sb.Append("<td class=\"n b\">").Append(E(M(r.Balance))).Append("</td></tr>");
                }
                Sb.Append("</tbody><tfoot><tr><td colspan=\"6\">").Append(E(L("Total"))).Append("</td>")
                  .Append("<td class=\"n\">").Append(E(M(openRows.Sum(r => r.Amount)))).Append("</td>")
                  .Append("<td class=\"n\">").Append(E(M(openRows.Sum(r => r.Paid)))).Append("</td>")
                  .Append("<td class=\"n\">").Append(E(M(openRows.Sum(r => r.CreditApplied)))).Append("</td>");
                if (showWriteOff) Sb.Append("<td class=\"n\">").Append(E(M(openRows.Sum(r => r.WriteOff)))).Append("</td>");
                Sb.Append("<td class=\"n\">").Append(E(M(openRows.Sum(r => r.Balance)))).Append("</td></tr></tfoot></table>");
            }

            if (creditRows.Count > 0)
            {
                // The credit table has three text columns, then Credit Amount, Used and Unused.
                // Its footer's colspan of 5 puts the single total under Unused.
                Sb.Append("<div class=\"sec\">").Append(E(L(o.IsPayables ? "Less: Unused Credits and Advances Paid" : "Less: Unused Credits and Advances"))).Append("</div>")
                  .Append("<table class=\"lines\"><thead><tr>")
                  .Append(H("Date")).Append(H("Document #")).Append(H("Type"))
                  .Append(H("Credit Amount", true)).Append(H("Used", true)).Append(H("Unused", true))
                  .Append("</tr></thead><tbody>");
                foreach (var r in creditRows)
                {
                    Sb.Append("<tr><td>").Append(E(D(r.VchDateTime))).Append("</td>")
                      .Append("<td>").Append(E(r.FullVchNo)).Append("</td>")
                      .Append("<td>").Append(E(L(r.DocType))).Append("</td>")
                      .Append("<td class=\"n\">").Append(E(M(r.Amount))).Append("</td>")
                      .Append("<td class=\"n\">").Append(Amt(r.CreditApplied)).Append("</td>")
                      .Append("<td class=\"n b\">").Append(E(M(-r.Balance))).Append("</td></tr>");
                }
                Sb.Append("</tbody><tfoot><tr><td colspan=\"5\">").Append(E(L("Total Unused Credits"))).Append("</td>")
                  .Append("<td class=\"n\">").Append(E(M(-creditRows.Sum(r => r.Balance)))).Append("</td></tr></tfoot></table>");
            }
        }

        /// <summary>
        /// Ageing cells and gross use open rows only. The credit total is subtracted afterwards, so
        /// net = gross - less equals the statement total.
        /// </summary>
        private void Summary(List<OutstandingStatementRow> rows)
        {
            var open = rows.Where(r => !r.IsCredit).ToList();
            var gross = open.Sum(r => r.Balance);
            var less = -rows.Where(r => r.IsCredit).Sum(r => r.Balance);
            var net = gross - less;
            var labels = BucketLabels;
            Sb.Append("<table class=\"aging\"><tr>");
            for (var b = 0; b <= 4; b++) Sb.Append("<th>").Append(E(L(labels[b]))).Append("</th>");
            Sb.Append("<th>").Append(E(L("Total Outstanding"))).Append("</th></tr><tr>");
            for (var b = 0; b <= 4; b++)
            {
                // Copies the loop counter so the lambda compares against this iteration's bucket
                // value.
                var bucket = b;
                Sb.Append("<td>").Append(E(M(open.Where(r => r.Bucket == bucket).Sum(r => r.Balance)))).Append("</td>");
            }
            Sb.Append("<td class=\"b\">").Append(E(M(gross))).Append("</td></tr></table>");

            Sb.Append("<table class=\"totals\"><tr><th>").Append(E(L("Total Outstanding"))).Append("</th><td>").Append(E(M(gross))).Append("</td></tr>");
            // Printed only when credits exist, in accounting-style parentheses, e.g. "(300.00)".
            if (less != 0) Sb.Append("<tr><th>").Append(E(L("Less: Unused Credits"))).Append("</th><td>(").Append(E(M(less))).Append(")</td></tr>");
            // The net line pairs the sign-dependent label with the currency code and the absolute
            // amount, e.g. 700 prints as "Total Amount Due" and the code followed by "700.00".
            Sb.Append("<tr class=\"net\"><th>").Append(E(L(NetLabel(net)))).Append("</th><td>").Append(E(o.CurrencyCode)).Append(' ').Append(E(M(Math.Abs(net)))).Append("</td></tr></table>");
        }

        /// <summary>
        /// Builds a translated, encoded header cell; numeric columns get class n so they align to
        /// the end like their data cells.
        /// </summary>
        private string H(string text, bool num = false) => $"<th{(num ? " class=\"n\"" : "")}>{E(L(text))}</th>";
    }
}
