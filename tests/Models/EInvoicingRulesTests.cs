/*
 * Checks the ZATCA and UAE e-invoicing rules: Saudi VAT number validation, the B2B or B2C choice
 * for customers, invoices and credit notes, and the address parts a B2B customer still lacks. It
 * also covers lookups in the exemption, emirate, tax category, service provider and transaction
 * type tables, and what they fall back to.
 */
using ObsaLia.Models;
using ObsaLia.Models.EInvoicingModels;

namespace ObsaLia.Tests.Models;

public class EInvoicingRulesTests
{
    /// <summary>
    /// Fifteen digits with a 3 at both ends, so it passes IsValidSaudiVat.
    /// </summary>
    private const string SaudiVat = "300000000000003";

    [Fact]
    public void A_customer_with_a_saudi_vat_number_is_billed_b2b()
    {
        // With no type set, a valid Saudi VAT number gives B2B and any other value gives B2C.
        Assert.Equal(eInvoiceType.B2B, ZatcaCustomerKind.DefaultFor(eInvoiceType.None, SaudiVat));
        Assert.Equal(eInvoiceType.B2C, ZatcaCustomerKind.DefaultFor(eInvoiceType.None, "123"));
    }

    /// <summary>
    /// Surrounding spaces are trimmed before the check; a wrong last digit, fourteen digits or an
    /// empty string all fail.
    /// </summary>
    [Theory]
    [InlineData(" 300000000000003 ", true)]
    [InlineData("300000000000004", false)]
    [InlineData("30000000000003", false)]
    [InlineData("", false)]
    public void The_saudi_vat_number_is_fifteen_digits_starting_and_ending_with_3(string vat, bool valid) =>
        Assert.Equal(valid, ZatcaCustomerKind.IsValidSaudiVat(vat));

    [Fact]
    public void The_b2b_decision_takes_the_invoice_then_the_customer_then_the_source_record()
    {
        // The invoice's own type wins over the customer's type, and when the invoice type is null
        // the customer's type wins over the VAT number.
        Assert.False(ZatcaCustomerKind.IsB2B(eInvoiceType.B2C, eInvoiceType.B2B, SaudiVat));
        Assert.True(ZatcaCustomerKind.IsB2B(null, eInvoiceType.B2B, ""));
        Assert.False(ZatcaCustomerKind.IsB2B(null, eInvoiceType.B2C, SaudiVat));

        var cleared = new EInvoiceRecord { Regime = EInvoiceRegime.KsaPhase2, Status = EInvoiceStatus.Cleared };
        var reported = new EInvoiceRecord { Regime = EInvoiceRegime.KsaPhase2, Status = EInvoiceStatus.Reported };
        // A cleared Phase 2 record with the second argument true counts as B2B even with no types
        // or VAT. A reported record with it false, or a null record, does not count, even with B2B
        // types and a valid VAT.
        Assert.True(ZatcaCustomerKind.IsB2BCreditNote(cleared, true, null, eInvoiceType.None, ""));
        Assert.False(ZatcaCustomerKind.IsB2BCreditNote(reported, false, eInvoiceType.B2B, eInvoiceType.B2B, SaudiVat));
        Assert.False(ZatcaCustomerKind.IsB2BCreditNote(null!, true, eInvoiceType.B2B, eInvoiceType.B2B, SaudiVat));
    }

    [Fact]
    public void A_b2b_customer_lists_what_its_address_lacks()
    {
        // The country is matched regardless of case. A blank district and a four-digit postal code
        // each add an entry, and Order() is applied so the check does not rely on entry order.
        Assert.Empty(ZatcaCustomerKind.MissingForB2B(SaudiVat, "sa", "King Rd", "12", "Olaya", "Riyadh", "12345"));
        Assert.Equal(["a 5-digit postal code", "district"],
            ZatcaCustomerKind.MissingForB2B(SaudiVat, "SA", "King Rd", "12", " ", "Riyadh", "1234").Order());
        // A non-Saudi country yields an entry starting with a Saudi address.
        Assert.StartsWith("a Saudi address", ZatcaCustomerKind.MissingForB2B(SaudiVat, "AE", "a", "b", "c", "d", "12345")[0]);
    }

    [Fact]
    public void The_code_tables_look_up_by_code_and_fall_back()
    {
        Assert.True(ZatcaExemptionCodes.IsKnown(" VATEX-SA-32 "));
        Assert.Equal("Export of goods", ZatcaExemptionCodes.DefaultText("VATEX-SA-32"));
        Assert.Null(ZatcaExemptionCodes.DefaultText("VATEX-XX"));
        // A null code falls back to matching the name regardless of case, while a given code is
        // trimmed and upper-cased.
        Assert.Equal("DXB", UaeEmirates.Resolve(null, "dubai"));
        Assert.Equal("AUH", UaeEmirates.Resolve(" auh ", null));
        // A given category is trimmed and upper-cased. Without one, a 5% rate gives S and a 0%
        // rate gives null.
        Assert.Equal("AE", UaeTaxCategories.Resolve(" ae", 5m));
        Assert.Equal("S", UaeTaxCategories.Resolve(null, 5.00m));
        Assert.Null(UaeTaxCategories.Resolve(null, 0m));
        Assert.Equal("XYZ", UaeAspCodes.NameOf("XYZ"));
        Assert.DoesNotContain(UaeAspCodes.Partners, p => p.Code == UaeAspCodes.Fenrezo);
        // Build sets the characters at zero-based positions 1 and 7 of an eight-character string
        // of zeros. Position 9 lies outside the string, and the repeated 1 changes nothing.
        Assert.Equal("01000001", UaeTransactionTypes.Build([1, 7, 9, 1]));
        // Describe names each set position and joins the names with a comma.
        Assert.Equal("Summary invoice, Continuous supply", UaeTransactionTypes.Describe("00011000"));
        // A string holding a character other than 0 or 1, such as 0000000X, normalizes to
        // Standard.
        Assert.Equal(UaeTransactionTypes.Standard, UaeTransactionTypes.Normalize("0000000X"));
    }
}
