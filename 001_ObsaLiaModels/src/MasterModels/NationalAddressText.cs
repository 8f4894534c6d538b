/*
 * Builds a one-line, comma-separated address from its parts, trimming each part and skipping blank
 * ones.
 */
using System.Collections.Generic;
using System.Linq;

namespace ObsaLia.Models.MasterModels
{
    public static class NationalAddressText
    {
        // ", "-separated address components. Blank components are omitted.
        public static string Join(string buildingNo, string street, string district, string city, string postalCode, string additionalNo, string country)
        {
            // Building "7", street "Main St", city "X", postal code "1" and country "Y", with the
            // other parts blank, give "7 Main St, X 1, Y".
            var parts = new List<string>();

            // Building no + street
            var line1 = string.Join(" ", new[] { cc(buildingNo), cc(street) }.Where(s => s != null));
            if (line1.Length > 0) parts.Add(line1);

            // District, city + postal code, additional no
            var d = cc(district);  if (d != null) parts.Add(d);
            // City and postal code share one part. A postal code with no city appears alone.
            var c = string.Join(" ", new[] { cc(city), cc(postalCode) }.Where(s => s != null));
            if (c.Length > 0) parts.Add(c);
            // The additional number only appears with the fixed "Additional No. " prefix.
            var add = cc(additionalNo); if (add != null) parts.Add("Additional No. " + add);

            var co = cc(country);  if (co != null) parts.Add(co);

            return string.Join(", ", parts);
        }

        /// <summary>
        /// Maps null, empty or whitespace-only input to null and trims everything else, so the null
        /// filters above drop blank parts.
        /// </summary>
        internal static string cc(string s) => string.IsNullOrWhiteSpace(s) ? null : s.Trim();
    }
}
