/*
 * Checks small rules across the models: batch allocation flags, when ZATCA Phase 2 applies, and
 * how secrets are masked. It also covers closed books with unlock ranges, mapping of stored cancel
 * reasons, and joining a national address. The remaining checks are the last-days list filter,
 * activity names and ref types, and the required fields of the import layouts.
 */
using ObsaLia.Models;
using ObsaLia.Models.CommonModels;
using ObsaLia.Models.CustomerModels;
using ObsaLia.Models.HrModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using ObsaLia.Models.TransModels.SalesModels;
using ObsaLia.Models.UiModels;

namespace ObsaLia.Tests.Models;

public class SmallRulesTests
{
    [Theory]
    [InlineData(BatchAllocationMode.Manual, false, false)]
    [InlineData(BatchAllocationMode.AutoAtSave, true, false)]
    [InlineData(BatchAllocationMode.AutoPrefill, false, true)]
    public void Only_allocation_at_save_counts_as_automatic(BatchAllocationMode mode, bool auto, bool prefill)
    {
        // Only AutoAtSave sets IsAutoBatchAllocation and only AutoPrefill sets IsBatchPrefill;
        // Manual sets neither.
        var p = new Preference { BatchAllocationMode = mode };
        Assert.Equal((auto, prefill), (p.IsAutoBatchAllocation, p.IsBatchPrefill));
    }

    [Fact]
    public void Zatca_phase_2_starts_on_its_date_and_secrets_are_masked()
    {
        var p = new Preference { EInvoiceRegime = 2, ZatcaPhase2StartDate = new DateTime(2026, 3, 1), EInvoiceGatewayApiKeyEncrypted = "k" };

        // With regime 2 and a start date, a time on the day before is not Phase 2, while the start
        // date itself is.
        Assert.False(p.IsZatcaPhase2For(new DateTime(2026, 2, 28, 23, 0, 0)));
        Assert.True(p.IsZatcaPhase2For(new DateTime(2026, 3, 1)));
        // WithoutSecrets replaces the saved key with SecretSavedMarker instead of returning the
        // stored value.
        Assert.Equal(Preference.SecretSavedMarker, p.WithoutSecrets().EInvoiceGatewayApiKeyEncrypted);
    }

    [Fact]
    public void Closed_books_lock_a_date_unless_an_unlock_window_opens_it()
    {
        var books = new BooksClosingInfo
        {
            ClosedUpTo = new DateTime(2026, 6, 30),
            Unlocked = [new BooksUnlockRange { FromDate = new DateTime(2026, 6, 10), ToDate = new DateTime(2026, 6, 12) }],
        };

        // 18:00 on the closing day is still locked, so the lock covers the whole of the ClosedUpTo
        // day and not just its midnight.
        Assert.True(books.IsLocked(new DateTime(2026, 6, 30, 18, 0, 0)));
        // A date inside an unlock range, including the range's last day, is open.
        Assert.False(books.IsLocked(new DateTime(2026, 6, 12)));
        Assert.False(books.IsLocked(new DateTime(2026, 7, 1)));
        // With nothing closed, even DateTime.MinValue is open.
        Assert.False(new BooksClosingInfo().IsLocked(DateTime.MinValue));
    }

    /// <summary>
    /// The listed reason is found regardless of case, with the extra text after it ignored; text
    /// matching no reason, or null, reads back as Other.
    /// </summary>
    [Theory]
    [InlineData("duplicate INVOICE: see 12:30", "Duplicate invoice")]
    [InlineData("Because I said so", "Other")]
    [InlineData(null, "Other")]
    public void A_stored_cancel_reason_reads_back_as_its_listed_reason(string? stored, string reason) =>
        Assert.Equal(reason, InvoiceCancelReasons.ReasonOf(stored));

    [Fact]
    public void A_national_address_joins_the_parts_given()
    {
        // Number and street share a space, city and postal code share a space, and the additional
        // number gets a label.
        Assert.Equal("12 King Rd, Olaya, Riyadh 12345, Additional No. 6789, Saudi Arabia",
            NationalAddressText.Join("12", "King Rd", "Olaya", "Riyadh", "12345", "6789", "Saudi Arabia"));
        // Blank, empty and null parts are left out along with their separators.
        Assert.Equal("Riyadh", NationalAddressText.Join(" ", null!, "", "Riyadh", null!, null!, null!));
    }

    [Fact]
    public void The_last_days_filter_runs_to_the_end_of_today()
    {
        var f = TransactionListFilter.LastDays(30);

        // Thirty days includes today, so the range starts 29 days back and ends at 23:59:59 today,
        // with no row limit.
        Assert.Equal(DateTime.Today.AddDays(-29), f.FromDate);
        Assert.Equal(DateTime.Today.AddDays(1).AddSeconds(-1), f.ToDate);
        Assert.Null(f.Limit);
        // Latest takes DefaultCount as its row limit.
        Assert.Equal(TransactionListFilter.DefaultCount, TransactionListFilter.Latest().Limit);
    }

    [Fact]
    public void Activities_are_named_and_found_from_ref_types()
    {
        Assert.Equal("Counter App", ActivityRegistry.DisplayName(AppActivity.CounterApp));
        // GroupReceipt maps to the InvoicePmt activity, and an unmatched ref type gives null
        // rather than a default activity.
        Assert.Equal(AppActivity.InvoicePmt, ActivityRegistry.FromRefType("GroupReceipt"));
        Assert.Null(ActivityRegistry.FromRefType("invoice"));
        Assert.False(ActivityRegistry.IsCancellable(AppActivity.PosSell));
    }

    [Fact]
    public void The_import_field_lists_mark_their_required_fields()
    {
        // Item import requires exactly these four fields, in this order.
        Assert.Equal(["ItemCode", "ItemName", "BaseUnitCode", "BaseSellPrice"],
            ItemImportFields.Fields.Where(f => f.IsRequired).Select(f => f.Key));
        Assert.Equal(["Amount"], OpeningBalanceImportFields.GetFields().Where(f => f.IsRequired).Select(f => f.Key));
        // The Days layout also requires Date, while Punches requires only Code.
        Assert.Equal(["Code", "Date"], AttendanceImportFields.Of(AttendanceImportLayout.Days).Where(f => f.IsRequired).Select(f => f.Key));
        Assert.Equal(["Code"], AttendanceImportFields.Of(AttendanceImportLayout.Punches).Where(f => f.IsRequired).Select(f => f.Key));
        // Every client import field key must name a property of ClientImportRow, so renaming a
        // property without its key fails here.
        Assert.All(ClientImportFields.GetFields(), f => Assert.NotNull(typeof(ClientImportRow).GetProperty(f.Key)));
    }
}
