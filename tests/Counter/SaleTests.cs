/*
 * Rings up sales on SalesViewModel against master data from TestServer. It checks quantity
 * merging, tax, whole-number round-off, change, price-list and bill discounts, credit terms and
 * validation messages. The due-date arithmetic of FiscalUiCalculationEngine is checked last, on
 * its own. Scan resolves a code through CounterSession.FindExact and hands the item and unit to
 * AddItem.
 */
using ObsaLia.Counter.Services;
using ObsaLia.Counter.ViewModels;
using ObsaLia.Models;
using ObsaLia.Models.MasterModels;
using ObsaLia.Services;

namespace ObsaLia.Tests.Counter;

/// <summary>Ringing up a sale on the view model the main window binds to, over master data from the server stand-in.</summary>
public class SaleTests
{
    private static SaleLineViewModel Scan(CounterSession session, SalesViewModel sale, string code, decimal qty = 1)
    {
        // FindExact returns null for an unknown code, and Value then throws, so a wrong code fails
        // the test at once.
        var (item, unitId) = session.FindExact(code)!.Value;
        return sale.AddItem(item, unitId, qty);
    }

    [Fact]
    public async Task A_cash_sale_adds_up_with_tax_and_whole_number_round_off()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync();
        var sale = new SalesViewModel(session);

        var water = Scan(session, sale, "6281000000011", 3);
        // Scanning the same code again adds to the existing line and returns it, so the water line
        // ends at 4 and the bill holds 2 lines.
        Assert.Same(water, Scan(session, sale, "6281000000011"));
        Scan(session, sale, "1002");
        sale.Tendered = 100;

        Assert.Equal((2, 4m), (sale.ItemCount, water.Qty));
        Assert.Equal(46m, sale.Totals.TotalTaxableAmount);
        Assert.Equal(6.90m, sale.Totals.TotalTaxAmount);
        // Taxable 46 plus tax 6.90 is 52.90. Rounding to a whole number adds 0.10, giving 53, and
        // 100 tendered leaves 47 change.
        Assert.Equal(0.10m, sale.RoundOff);
        Assert.Equal(53m, sale.Totals.GrandTotal);
        Assert.Equal(47m, sale.Change);
        Assert.Null(sale.Validate());
        Assert.Equal(InvoiceMode.Cash, sale.BuildRequest().Invoice.InvoiceMode);
    }

    [Fact]
    public async Task A_pack_unit_on_the_customers_price_list_carries_the_list_discount()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync();
        var sale = new SalesViewModel(session);
        var carton = Scan(session, sale, "6281000000028", 2);
        // Before a customer is set, the carton is unit 2 at 16 with no discount.
        Assert.Equal((2, 16m, 0m), (carton.UnitId, carton.Rate, carton.Discount));

        sale.SetCustomer(session.CustomersById[2]);
        // Customer 2's price list puts a discount of 2 on the 2 cartons, 1 per carton, and it
        // follows the quantity: 3 cartons carry 3. Each carton is 12 base units (36 in all), and
        // (48 − 3) × 1.15 = 51.75.
        Assert.Equal((16m, 2m), (carton.Rate, carton.Discount));
        carton.Qty = 3;
        Assert.Equal(3m, carton.Discount);
        Assert.Equal(36m, carton.BaseQty);
        Assert.Equal(51.75m, carton.Total);

        // A discount the cashier typed stays when the customer's price list brings its own.
        var own = new SalesViewModel(session);
        var typed = Scan(session, own, "6281000000028");
        typed.Discount = 5;
        own.SetCustomer(session.CustomersById[2]);
        Assert.Equal((16m, 5m), (typed.Rate, typed.Discount));

        // Two weighed packs of the same item stay two lines, as MainWindow adds a weight label.
        var cheese = session.FindScaleItem("40123")!;
        var first = sale.AddItem(cheese, cheese.BaseUnitId, 1.25m, merge: false);
        Assert.NotSame(first, sale.AddItem(cheese, cheese.BaseUnitId, 0.5m, merge: false));
        // With merge: false each weighed pack keeps its own line, so ItemCount 3 is the carton
        // plus two cheese lines.
        Assert.Equal((3, 75m), (sale.ItemCount, first.Line.LineAmount));
    }

    [Fact]
    public async Task The_bill_discount_is_flat_or_a_percentage_of_the_lines()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync();
        var sale = new SalesViewModel(session);
        Scan(session, sale, "1002", 2);
        Scan(session, sale, "1004");

        sale.BillDiscount = 10;
        // The two lines come to 105 before the flat 10 off, leaving 95 taxable. Adding 10.86 tax
        // gives 105.86, which the whole-number round-off takes to 106.
        Assert.Equal((10m, 95m, 10.86m), (sale.Totals.DocumentDiscountAmount, sale.Totals.TotalTaxableAmount, sale.Totals.TotalTaxAmount));
        Assert.Equal(106m, sale.Totals.GrandTotal);

        sale.BillDiscountIsPercent = true;
        // As a percentage, the same 10 becomes 10% of the 105 line total, 10.5.
        Assert.Equal(10.5m, sale.Totals.DocumentDiscountAmount);
        Assert.Equal(DiscountType.Percentage, sale.BuildRequest().Invoice.DocumentDiscountType);
    }

    [Fact]
    public async Task A_credit_sale_takes_the_customers_term_and_due_date()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync();
        var sale = new SalesViewModel(session);
        Scan(session, sale, "1002");

        sale.IsCredit = true;
        // Credit is refused while no customer is set, so the flag reads back false.
        Assert.False(sale.IsCredit);

        sale.SetCustomer(session.CustomersById[2]);
        sale.IsCredit = true;
        var invoice = sale.BuildRequest().Invoice;
        // Customer 2's term gives PayTermId 2 and a due date 30 days out, and a credit invoice
        // carries no pay mode.
        Assert.Equal((InvoiceMode.Credit, 2, DateTime.Today.AddDays(30), (int?)null), (invoice.InvoiceMode, invoice.PayTermId, invoice.DueDate, invoice.PayModeId));
    }

    [Fact]
    public async Task Validate_refuses_an_empty_bill_and_short_stock()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync();
        var sale = new SalesViewModel(session);
        Assert.Equal("Add at least one item.", sale.Validate());

        Scan(session, sale, "1002", 4);
        // 4 boxes against 3 in hand fails with the stock message, naming the item and the quantity
        // on hand.
        Assert.Equal("Not enough stock of Dates Box 1kg: 3 in hand.", sale.Validate());

        sale.Lines[0].Qty = 0;
        // A line at quantity 0 does not count as an item, so the bill reads as empty again.
        Assert.Equal("Add at least one item.", sale.Validate());
        Scan(session, sale, "9001");
        // Once a second line with quantity 1 exists, the zero line no longer reads as an empty
        // bill; it fails the per-line quantity rule instead.
        Assert.Equal("Every line needs a quantity above zero (remove the empty lines).", sale.Validate());
    }

    /// <summary>
    /// All cases start from 10 January. 30 plain days give 9 February. EOM gives the month's end,
    /// 31 January. EOM_PLUS_DAYS 15 counts on from that month end to 15 February. With EOM_PLUS_EOM
    /// as well, 31 January plus 10 days lands in February and moves to its end, 28 February.
    /// </summary>
    [Theory]
    [InlineData(30, 'N', 'N', 0, "2026-02-09")]
    [InlineData(0, 'Y', 'N', 0, "2026-01-31")]
    [InlineData(0, 'N', 'N', 15, "2026-02-15")]
    [InlineData(0, 'N', 'Y', 10, "2026-02-28")]
    public void The_due_date_follows_the_payment_term(int days, char eom, char eomPlusEom, int eomPlusDays, string due) =>
        Assert.Equal(DateTime.Parse(due), FiscalUiCalculationEngine.CalculateDueDate(new DateTime(2026, 1, 10),
            new PaymentTerm { NAME = "t", DAYS = days, EOM = eom, EOM_PLUS_EOM = eomPlusEom, EOM_PLUS_DAYS = eomPlusDays }));
}
