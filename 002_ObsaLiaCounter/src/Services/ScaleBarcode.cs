namespace ObsaLia.Counter.Services;

/// <summary>
/// A weighing scale's barcode — an embedded item code and the measured value. Parsed with the
/// scale's digit splits and prefixes (<see cref="ClientSettings.ScaleBarcodes"/>).
/// </summary>
public static class ScaleBarcode
{
    /// <summary>A decoded label: <see cref="ItemCode"/> is the digits as scanned.</summary>
    public readonly record struct Label(string ItemCode, decimal Value);

    /// <summary>Decodes <paramref name="text"/> as a scale's barcode, or returns false when the
    /// barcodes aren't turned on or the text doesn't match any prefix and length.</summary>
    public static bool TryParse(string text, ClientSettings settings, out Label label)
    {
        label = default;
        text = text.Trim();
        // Only digit strings are parsed, so long.Parse below cannot hit a non-digit.
        if (!settings.ScaleBarcodes || text.Length == 0 || !text.All(char.IsAsciiDigit)) return false;
        // Zero or negative digit counts turn the feature off rather than throwing.
        if (settings.ScaleItemDigits < 1 || settings.ScaleValueDigits < 1) return false;

        foreach (var prefix in Prefixes(settings))
        {
            if (!text.StartsWith(prefix, StringComparison.Ordinal)) continue;
            var expected = prefix.Length + settings.ScaleItemDigits + settings.ScaleValueDigits;
            // One extra digit is allowed for a check digit, which is not verified.
            if (text.Length != expected && text.Length != expected + 1) continue;
            // With or without a trailing check digit.
            var item = text.Substring(prefix.Length, settings.ScaleItemDigits);
            var raw = long.Parse(text.Substring(prefix.Length + settings.ScaleItemDigits, settings.ScaleValueDigits));
            // Decimals are clamped to 0–6; e.g. raw 01250 with 3 decimals gives 1.250.
            var value = raw / (decimal)Math.Pow(10, Math.Clamp(settings.ScaleValueDecimals, 0, 6));
            label = new Label(item, value);
            return true;
        }
        return false;
    }

    /// <summary>The configured prefixes made only of digits, the longest first.</summary>
    private static IEnumerable<string> Prefixes(ClientSettings settings)
        => (settings.ScalePrefixes ?? "")
            .Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries)
            .Where(p => p.All(char.IsAsciiDigit))
            .OrderByDescending(p => p.Length);
}
