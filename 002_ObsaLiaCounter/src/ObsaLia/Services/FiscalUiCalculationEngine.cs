/*
 * Computes the totals of an invoice from a list of item lines in stages: it rounds quantity and
 * rate, applies each line's own discount, derives a document discount from the sum of
 * after-discount amounts, and spreads that discount across the lines by share, with the last line
 * taking the rounding remainder. It then splits each line into taxable and tax parts by its tax
 * type and groups the tax by name and rate. Both recompute methods write their per-line results
 * back into the lines passed in, so the caller's list is changed and the returned summary has to
 * be read together with those line fields. The two differ only at the end: the older one works out
 * the round-off itself, while the newer one takes a round-off from the caller. CalculateDueDate
 * stands apart and turns an invoice date and a payment term into a due date.
 */
using ObsaLia.Models;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using ObsaLia.Models.UiModels;

namespace ObsaLia.Services;

public static class FiscalUiCalculationEngine
{
    /// <summary>
    /// Same stages as RecomputeUiTotals, but RoundOffAmount is derived here: the gap between the
    /// raw total and that total rounded to amtDecimals, plus, when enableRoundOff is set, the shift
    /// to the nearest whole unit.
    /// </summary>
    public static UiTotalsSummary OldRecomputeUiTotals(
        List<TransactionItemLine> lines,
        DiscountType docDiscountType,
        decimal docDiscountValue,
        int qtyDecimals,
        int rateDecimals,
        int amtDecimals,
        bool enableRoundOff = false)
    {
        UiTotalsSummary summary = new UiTotalsSummary();
        // A null or empty list returns a fresh summary and touches nothing.
        if (lines == null || !lines.Any())
        {
            return summary;
        }

        // Keeps each precision between 0 and 6, since Math.Round throws on a negative decimals
        // argument.
        qtyDecimals = Math.Clamp(qtyDecimals, 0, 6);
        rateDecimals = Math.Clamp(rateDecimals, 0, 6);
        amtDecimals = Math.Clamp(amtDecimals, 0, 6);
        // Sum of the amounts after line discounts. It is both the base of a percentage document
        // discount and the denominator of each line's share of it.
        decimal totalLineWiseDisc = 0m;

        foreach (var item in lines)
        {
            // Stage 0: Round User Inputs and Establish Base Gross
            item.Qty = Math.Round(item.Qty, qtyDecimals, MidpointRounding.AwayFromZero);
            // LineAmount is built from the already rounded Qty and Rate. For example, qty 1.2345
            // at 2 decimals gives 1.23, and rate 10.005 at 2 decimals gives 10.01 (away from
            // zero), so the amount is 12.3123, which rounds to 12.31.
            item.Rate = Math.Round(item.Rate, rateDecimals, MidpointRounding.AwayFromZero);
            item.LineAmount = Math.Round(item.Qty * item.Rate, amtDecimals, MidpointRounding.AwayFromZero);

            // Stage 1: Line-Level Discount
            if (item.RowDiscountType == DiscountType.Percentage)
            {
                // Capping at 100 keeps a percentage discount from exceeding the line amount. For
                // any other discount type, the LineDiscountAmount already on the line is kept and
                // is only rounded and clamped below.
                if (item.LineDiscountPercent > 100)
                {
                    item.LineDiscountPercent = 100;
                }

                // For example, 12.31 at 10% gives 1.231, which the next step rounds to 1.23.
                item.LineDiscountAmount = item.LineAmount * (item.LineDiscountPercent / 100);
            }

            // Round Line Discount Amount before assigning
            item.LineDiscountAmount = Math.Round(item.LineDiscountAmount, amtDecimals, MidpointRounding.AwayFromZero);

            // Safeguard boundaries
            if (item.LineDiscountAmount < 0)
            {
                // A negative discount, whether entered or coming from a negative percent, is
                // dropped to 0.
                item.LineDiscountAmount = 0;
            }

            // The discount can at most cancel the line, so the amount after discount never goes
            // below 0 when LineAmount is positive.
            if (item.LineDiscountAmount > item.LineAmount)
            {
                item.LineDiscountAmount = item.LineAmount;
            }

            // Chain the states
            item.LineAmountAfterDiscount = item.LineAmount - item.LineDiscountAmount;
            summary.TotalGrossAmount += item.LineAmount;
            summary.TotalLineDiscounts += item.LineDiscountAmount;
            totalLineWiseDisc += item.LineAmountAfterDiscount;
        }
        
        // A document discount applies only when a positive value is requested and something is
        // left after line discounts; otherwise it is 0 and every allocation below is 0.
        if (docDiscountValue > 0 && totalLineWiseDisc > 0)
        {
            if (docDiscountType == DiscountType.Amount)
            {
                // An amount discount is capped at the base. For example, a base of 50 with 60
                // requested gives 50.
                if (docDiscountValue > totalLineWiseDisc)
                {
                    docDiscountValue = totalLineWiseDisc;
                }
                
                summary.DocumentDiscountAmount = docDiscountValue;
            }
            else // Percentage
            {
                if (docDiscountValue > 100)
                {
                    docDiscountValue = 100;
                }
                
                // Calculate based on the sum of line amounts AFTER their own discounts
                summary.DocumentDiscountAmount = totalLineWiseDisc * (docDiscountValue / 100);
            }

            // Round Document Discount Amount before assigning
            summary.DocumentDiscountAmount = Math.Round(summary.DocumentDiscountAmount, amtDecimals, MidpointRounding.AwayFromZero);
        }
        else
        {
            summary.DocumentDiscountAmount = 0;
        }

        // Line discounts plus the document discount, both already rounded.
        summary.TotalDiscountAmount = summary.TotalLineDiscounts + summary.DocumentDiscountAmount;

        // Stage 3: Proportional Distribution & Amount WITHOUT Tax

        // Running variable for distribution sequence tracking
        decimal distributed = 0m;

        for (int i = 0; i < lines.Count; i++)
        {
            var item = lines[i];
            decimal allocatedDiscount;

            // Distribute the calculated Document Discount Amount proportionally based on each line's share of the amount after line discounts
            if (summary.DocumentDiscountAmount > 0 && totalLineWiseDisc > 0)
            {
                // The last line takes whatever is left, so the allocations add up exactly to
                // DocumentDiscountAmount. For example, 10 over three lines of 30 (base 90) gives
                // 3.33 to each of the first two and 3.34 to the last.
                if (i == lines.Count - 1) // The Anchor Invariant (Last Line) soaks up the rounding remainder
                {
                    allocatedDiscount = summary.DocumentDiscountAmount - distributed;
                }
                else
                {
                    // The share is taken from the amount after the line's own discount, matching
                    // the base used above.
                    decimal proportionalWeight = item.LineAmountAfterDiscount / totalLineWiseDisc;
                    allocatedDiscount = Math.Round(summary.DocumentDiscountAmount * proportionalWeight, amtDecimals, MidpointRounding.AwayFromZero);
                    distributed += allocatedDiscount;
                }
            }
            else
            {
                allocatedDiscount = 0m;
            }

            // Amount WITHOUT Tax Only logic
            decimal finalAmountWithoutTax = item.LineAmount - item.LineDiscountAmount - allocatedDiscount;

            // A line without a tax entry counts as rate 0 and NoTax.
            decimal taxRate = item.SelectedTax?.Rate ?? 0;
            TaxType taxType = item.SelectedTax?.Type ?? TaxType.NoTax; // Fallback to None if unassigned

            switch (taxType)
            {
                case TaxType.Inclusive:
                    // Inclusive backs the tax out of the amount. The tax is taken as the
                    // remainder, so taxable plus tax equals the amount exactly. For example, 115
                    // at 15% gives 100 taxable and 15 tax, and the amount with tax stays 115.
                    item.LineTaxableAmount = Math.Round(finalAmountWithoutTax / (1 + taxRate / 100), amtDecimals, MidpointRounding.AwayFromZero);
                    item.LineTaxAmount = Math.Round(finalAmountWithoutTax - item.LineTaxableAmount, amtDecimals, MidpointRounding.AwayFromZero);
                    item.LineAmountWithTax = finalAmountWithoutTax;
                    break;
                case TaxType.Exclusive:
                    item.LineTaxableAmount = finalAmountWithoutTax;
                    // Exclusive adds the tax on top. For example, 100 at 15% gives 15 tax and 115
                    // with tax.
                    item.LineTaxAmount = Math.Round(item.LineTaxableAmount * (taxRate / 100), amtDecimals, MidpointRounding.AwayFromZero);
                    item.LineAmountWithTax = item.LineTaxableAmount + item.LineTaxAmount;
                    break;
                case TaxType.NoTax:
                // NoTax, and any other enum value, leaves the whole amount taxable with no tax.
                default:
                    item.LineTaxableAmount = finalAmountWithoutTax;
                    item.LineTaxAmount = 0;
                    item.LineAmountWithTax = finalAmountWithoutTax;
                    break;
            }

            // Per-unit taxable value, rounded to rateDecimals. For example, 100 over qty 3 gives
            // 33.33. A quantity of zero or below skips the division and falls back to Rate.
            item.DiscRate = item.Qty > 0 ? Math.Round(item.LineTaxableAmount / item.Qty, rateDecimals, MidpointRounding.AwayFromZero) : item.Rate;
        }

        // Stage 4: TRUE INVOICE LEVEL Tax Breakdown Grouping
        var taxGroups = lines
            .Where(l => l.SelectedTax != null && l.SelectedTax.Type != TaxType.NoTax)
            .GroupBy(l => new { l.SelectedTax!.Name, l.SelectedTax!.Rate });

        // Groups are keyed by name and rate together, so one name at two rates gives two rows.
        // NoTax lines and lines without a tax entry are left out of the breakdown but still count
        // in the totals below.
        foreach (var group in taxGroups)
        {
            // A group whose tax has no name is labelled "VAT".
            summary.TaxBreakdown.Add(new TaxSummaryLine
            {
                TaxName = group.Key.Name ?? "VAT",
                TaxRate = group.Key.Rate,
                TaxableAmount = group.Sum(l => l.LineTaxableAmount),
                TaxAmount = group.Sum(l => l.LineTaxAmount)
            });
        }

        // Final Reconciliation Match
        summary.TotalTaxableAmount = lines.Sum(l => l.LineTaxableAmount);
        // Summed over every line, including untaxed ones, so TotalTaxableAmount can be larger than
        // the sum of the breakdown rows.
        summary.TotalTaxAmount = lines.Sum(l => l.LineTaxAmount);
        
        decimal rawTotal = summary.TotalTaxableAmount + summary.TotalTaxAmount;
        summary.GrandTotal = Math.Round(rawTotal, amtDecimals, MidpointRounding.AwayFromZero);
        // Every summed term is already rounded to amtDecimals, so rawTotal is at that precision
        // and this round-off comes out as 0 before the whole-unit step.
        summary.RoundOffAmount = summary.GrandTotal - rawTotal;

        // Optional: Apply final structural round-off bounds if explicitly enabled by invoice modes
        if (enableRoundOff)
        {
            // For example, a GrandTotal of 123.45 becomes 123, and the delta of -0.45 is added to
            // RoundOffAmount.
            decimal roundedGrandTotal = Math.Round(summary.GrandTotal, 0, MidpointRounding.AwayFromZero);
            decimal deltaInvoice = Math.Round(roundedGrandTotal - summary.GrandTotal, 4, MidpointRounding.AwayFromZero);
            summary.RoundOffAmount += deltaInvoice;
            summary.GrandTotal = roundedGrandTotal;
        }

        return summary;
    }

    
    /// <summary>
    /// Lines go through the same stages as OldRecomputeUiTotals. The round-off is not derived here;
    /// the caller's value is stored as given and added to the raw total.
    /// </summary>
    public static UiTotalsSummary RecomputeUiTotals(
        List<TransactionItemLine> lines,
        DiscountType docDiscountType,
        decimal docDiscountValue,
        int qtyDecimals,
        int rateDecimals,
        int amtDecimals,
        decimal roundOffAmount = 0m)
    {
        UiTotalsSummary summary = new UiTotalsSummary();
        
        if (lines == null || !lines.Any())
        {
            return summary;
        }

        // Guard Decimal bounds safety limits
        qtyDecimals = Math.Clamp(qtyDecimals, 0, 6);
        rateDecimals = Math.Clamp(rateDecimals, 0, 6);
        amtDecimals = Math.Clamp(amtDecimals, 0, 6);

        // Plays the same role as totalLineWiseDisc in OldRecomputeUiTotals: it is both the base
        // and the share denominator for the document discount.
        decimal totalWeightedGross = 0m;

        foreach (var item in lines)
        {
            // Stage 0: Round User Inputs and Establish Base Gross
            item.Qty = Math.Round(item.Qty, qtyDecimals, MidpointRounding.AwayFromZero);
            item.Rate = Math.Round(item.Rate, rateDecimals, MidpointRounding.AwayFromZero);
            item.LineAmount = Math.Round(item.Qty * item.Rate, amtDecimals, MidpointRounding.AwayFromZero);

            // Stage 1: Line-Level Discount
            if (item.RowDiscountType == DiscountType.Percentage)
            {
                if (item.LineDiscountPercent > 100)
                {
                    item.LineDiscountPercent = 100;
                }

                item.LineDiscountAmount = item.LineAmount * (item.LineDiscountPercent / 100);
            }

            // Round Line Discount Amount before assigning
            item.LineDiscountAmount = Math.Round(item.LineDiscountAmount, amtDecimals, MidpointRounding.AwayFromZero);

            // Safeguard boundaries
            if (item.LineDiscountAmount < 0)
            {
                item.LineDiscountAmount = 0;
            }

            if (item.LineDiscountAmount > item.LineAmount)
            {
                item.LineDiscountAmount = item.LineAmount;
            }

            // Chain the states
            item.LineAmountAfterDiscount = item.LineAmount - item.LineDiscountAmount;
            
            // Per Invoice Level Discount Requirement 3: Weight is based on amounts strictly AFTER line Discount amounts.
            totalWeightedGross += item.LineAmountAfterDiscount;

            summary.TotalGrossAmount += item.LineAmount;
            summary.TotalLineDiscounts += item.LineDiscountAmount;
        }

        // Stage 2: Document Level Discount
        if (docDiscountValue > 0 && totalWeightedGross > 0)
        {
            if (docDiscountType == DiscountType.Amount)
            {
                if (docDiscountValue > totalWeightedGross)
                {
                    docDiscountValue = totalWeightedGross;
                }

                summary.DocumentDiscountAmount = docDiscountValue;
            }
            else // Percentage
            {
                if (docDiscountValue > 100)
                {
                    docDiscountValue = 100;
                }
                
                // Calculate based on the sum of line amounts AFTER their own discounts
                summary.DocumentDiscountAmount = totalWeightedGross * (docDiscountValue / 100);
            }

            // Round Document Discount Amount before assigning
            summary.DocumentDiscountAmount = Math.Round(summary.DocumentDiscountAmount, amtDecimals, MidpointRounding.AwayFromZero);
        }
        else
        {
            summary.DocumentDiscountAmount = 0;
        }

        summary.TotalDiscountAmount = summary.TotalLineDiscounts + summary.DocumentDiscountAmount;

        // Stage 3: Proportional Distribution & Amount WITHOUT Tax

        // Running variable for distribution sequence tracking
        decimal distributed = 0m;

        for (int i = 0; i < lines.Count; i++)
        {
            var item = lines[i];
            decimal allocatedDiscount;

            // Distribute the calculated Document Discount Amount proportionally based on each line's share of the amount after line discounts
            if (summary.DocumentDiscountAmount > 0 && totalWeightedGross > 0)
            {
                if (i == lines.Count - 1) // The Anchor Invariant (Last Line) soaks up the rounding remainder
                {
                    allocatedDiscount = summary.DocumentDiscountAmount - distributed;
                }
                else
                {
                    decimal proportionalWeight = item.LineAmountAfterDiscount / totalWeightedGross;
                    allocatedDiscount = Math.Round(summary.DocumentDiscountAmount * proportionalWeight, amtDecimals, MidpointRounding.AwayFromZero);
                    distributed += allocatedDiscount;
                }
            }
            else
            {
                allocatedDiscount = 0m;
            }

            // Amount WITHOUT Tax Only logic
            decimal finalAmountWithoutTax = item.LineAmount - item.LineDiscountAmount - allocatedDiscount;

            decimal taxRate = item.SelectedTax?.Rate ?? 0;
            TaxType taxType = item.SelectedTax?.Type ?? TaxType.NoTax; // Fallback to None if unassigned

            switch (taxType)
            {
                case TaxType.Inclusive:
                    item.LineTaxableAmount = Math.Round(finalAmountWithoutTax / (1 + taxRate / 100), amtDecimals, MidpointRounding.AwayFromZero);
                    item.LineTaxAmount = Math.Round(finalAmountWithoutTax - item.LineTaxableAmount, amtDecimals, MidpointRounding.AwayFromZero);
                    item.LineAmountWithTax = finalAmountWithoutTax;
                    break;
                case TaxType.Exclusive:
                    item.LineTaxableAmount = finalAmountWithoutTax;
                    item.LineTaxAmount = Math.Round(item.LineTaxableAmount * (taxRate / 100), amtDecimals, MidpointRounding.AwayFromZero);
                    item.LineAmountWithTax = item.LineTaxableAmount + item.LineTaxAmount;
                    break;
                case TaxType.NoTax:
                default:
                    item.LineTaxableAmount = finalAmountWithoutTax;
                    item.LineTaxAmount = 0;
                    item.LineAmountWithTax = finalAmountWithoutTax;
                    break;
            }

            item.DiscRate = item.Qty > 0 ? Math.Round(item.LineTaxableAmount / item.Qty, rateDecimals, MidpointRounding.AwayFromZero) : item.Rate;
        }

        // Stage 4: TRUE INVOICE LEVEL Tax Breakdown Grouping
        var taxGroups = lines
            .Where(l => l.SelectedTax != null && l.SelectedTax.Type != TaxType.NoTax)
            .GroupBy(l => new { l.SelectedTax!.Name, l.SelectedTax!.Rate });

        foreach (var group in taxGroups)
        {
            summary.TaxBreakdown.Add(new TaxSummaryLine
            {
                TaxName = group.Key.Name ?? "VAT",
                TaxRate = group.Key.Rate,
                TaxableAmount = group.Sum(l => l.LineTaxableAmount),
                TaxAmount = group.Sum(l => l.LineTaxAmount)
            });
        }

        // Final Reconciliation Match
        summary.TotalTaxableAmount = lines.Sum(l => l.LineTaxableAmount);
        summary.TotalTaxAmount = lines.Sum(l => l.LineTaxAmount);
        
        decimal rawTotal = summary.TotalTaxableAmount + summary.TotalTaxAmount;
        summary.RoundOffAmount = roundOffAmount;
        // The sum is rounded to amtDecimals after the round-off is added. For example, a raw total
        // of 123.45 with -0.45 gives 123.00. A round-off finer than amtDecimals is kept in full in
        // RoundOffAmount but only partly reflected in GrandTotal, as 10.00 plus 0.005 rounds to
        // 10.01.
        summary.GrandTotal = Math.Round(rawTotal + roundOffAmount, amtDecimals, MidpointRounding.AwayFromZero);

        return summary;
    }

    /// <summary>
    /// Rules are checked in order: EOM_PLUS_EOM, then EOM_PLUS_DAYS, then EOM, then plain DAYS.
    /// Only the first one that matches applies, and a null term returns the invoice date unchanged.
    /// </summary>
    public static DateTime CalculateDueDate(DateTime invoiceDate, PaymentTerm? term)
    {
        if (term is null)
        {
            return invoiceDate;
        }

        // The flag is compared case-insensitively. It gives the last day of the month after the
        // invoice month: the end of the invoice month plus one day lands on the 1st of the next
        // month, whose end is then taken.
        if (char.ToUpper(term.EOM_PLUS_EOM) == 'Y')
        {
            var endOfMonthDate = EndOfMonth(invoiceDate);
            return EndOfMonth(endOfMonthDate.AddDays(1));
        }

        if (term.EOM_PLUS_DAYS > 0)
        {
            // Counts the days from the end of the invoice month. For example, 10 days lands on the
            // 10th of the following month.
            return EndOfMonth(invoiceDate).AddDays(term.EOM_PLUS_DAYS);
        }

        if (char.ToUpper(term.EOM) == 'Y')
        {
            return EndOfMonth(invoiceDate);
        }

        // With DAYS at 0 this returns the invoice date, keeping its time of day.
        return invoiceDate.AddDays(term.DAYS);
    }

    private static DateTime EndOfMonth(DateTime date)
    {
        // Builds the date from year, month and the month's length only, so the results that go
        // through here fall at midnight with an unspecified DateTimeKind.
        var days = DateTime.DaysInMonth(date.Year, date.Month);
        return new DateTime(date.Year, date.Month, days);
    }
}
