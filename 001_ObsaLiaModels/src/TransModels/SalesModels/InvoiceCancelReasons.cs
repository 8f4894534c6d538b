using System.Collections.Generic;
using System.Linq;

namespace ObsaLia.Models.TransModels.SalesModels
{
    /// <summary>
    /// The canned, structured options for cancelling a Sales Invoice (ERPNext/Zoho
    /// style). The dropdown is required, so every cancellation is logged with a
    /// reason — `DocumentCancel` records `"&lt;Reason&gt;: &lt;free text&gt;"` in
    /// `CancelReason`, and the axis report groups/charts on that leading reason.
    /// Old free-text cancellations simply read back as <see cref="Other"/>.
    /// </summary>
    public static class InvoiceCancelReasons
    {
        /// <summary>
        /// The order here is the dropdown order. Other must stay in the list, because ReasonOf only
        /// matches entries of All.
        /// </summary>
        public static readonly IReadOnlyList<string> All = new[]
        {
            "Customer request",
            "Wrong customer",
            "Wrong price or quantity",
            "Duplicate invoice",
            "Goods not delivered",
            Other
        };

        /// <summary>
        /// A const, so it is already set when the static All array above is initialized, even
        /// though it is declared after it.
        /// </summary>
        public const string Other = "Other";

        /// <summary>The leading structured reason of a stored cancel reason — falls back to <see cref="Other"/>.</summary>
        public static string ReasonOf(string? cancelReason)
        {
            if (string.IsNullOrWhiteSpace(cancelReason)) return Other;
            // Splits only at the first colon, so free text that contains colons stays out of the
            // prefix. For example, "Duplicate invoice: see 12:30" gives the prefix "Duplicate
            // invoice".
            string prefix = cancelReason.Split(':', 2)[0].Trim();
            // Matching ignores case, but the canonical spelling from All is returned. Any unknown
            // prefix, or text with no colon that isn't a listed reason, falls back to Other.
            return All.FirstOrDefault(r => string.Equals(r, prefix, StringComparison.OrdinalIgnoreCase)) ?? Other;
        }
    }
}
