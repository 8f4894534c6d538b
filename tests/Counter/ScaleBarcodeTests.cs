/*
 * ScaleBarcode.TryParse reads scale labels made of a prefix, a 5-digit item code and a 5-digit
 * value, with or without a trailing check digit. Scale builds the settings; the value is read as a
 * weight with 3 decimals or, for a price, with 2.
 */
using ObsaLia.Counter.Services;

namespace ObsaLia.Tests.Counter;

public class ScaleBarcodeTests
{
    private static ClientSettings Scale(string prefixes = "20,21", bool price = false) =>
        new() { ScaleBarcodes = true, ScalePrefixes = prefixes, ScaleItemDigits = 5, ScaleValueDigits = 5, ScaleValueDecimals = price ? 2 : 3, ScaleValueIsPrice = price };

    [Theory]
    [InlineData("2140123012507")]   // with the check digit
    [InlineData("214012301250")]    // without it
    public void A_weight_label_gives_the_item_code_and_the_weight(string barcode)
    {
        // In 2140123012507, prefix 21 leaves item code 40123 and value 01250, read with 3 decimals
        // as 1.250; the final 7 is the check digit.
        Assert.True(ScaleBarcode.TryParse(barcode, Scale(), out var label));
        Assert.Equal(new ScaleBarcode.Label("40123", 1.250m), label);
    }

    [Fact]
    public void A_price_label_gives_the_price_and_the_longest_prefix_is_tried_first()
    {
        Assert.True(ScaleBarcode.TryParse("2140123012507", Scale(price: true), out var price));
        Assert.Equal(12.50m, price.Value);

        // With prefixes 2 and 215, the longer 215 matches, leaving item 40123 and value 01250.
        // Matching 2 instead would shift both fields by two digits.
        Assert.True(ScaleBarcode.TryParse("2154012301250", Scale("2,215"), out var longest));
        Assert.Equal(new ScaleBarcode.Label("40123", 1.250m), longest);
    }

    /// <summary>
    /// 21401230125 has only 11 digits, one short of the 2 + 5 + 5 that prefix, item and value need.
    /// </summary>
    [Theory]
    [InlineData("2140123012507", false, "20,21")]   // scale labels off
    [InlineData("2240123012507", true, "20,21")]    // no such prefix
    [InlineData("21401230125", true, "20,21")]      // too short
    [InlineData("21401A3012507", true, "20,21")]    // not all digits
    public void Other_codes_are_not_scale_labels(string barcode, bool on, string prefixes)
    {
        var settings = Scale(prefixes);
        settings.ScaleBarcodes = on;
        Assert.False(ScaleBarcode.TryParse(barcode, settings, out _));
    }
}
