/*
 * Exercises the counter's server calls against TestServer through ApiClient and CounterSession. It
 * covers sign-in and PIN pairing, master-data lookup, sales and estimates with their stock effect
 * and duplicate detection, item history, day lists, returns with refunds, branch reports and
 * sign-out. Each test starts its own server, so voucher numbers begin at 00001 and item 1 starts
 * at the seeded 240 on hand.
 */
using System.Net.Http;
using ObsaLia.Counter.Services;
using ObsaLia.Counter.ViewModels;
using ObsaLia.Models;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.NonDBModels;
using ObsaLia.Models.PosModels;
using ObsaLia.Models.ReportModels;

namespace ObsaLia.Tests.Counter;

/// <summary>The counter's server-bound jobs, through ApiClient and CounterSession with the URLs and types the windows use.</summary>
public class ServerJobsTests
{
    [Fact]
    public async Task Sign_in_refuses_a_wrong_password_and_empty_fields_with_the_servers_message()
    {
        await using var server = await TestServer.StartAsync();
        var api = new ApiClient(server.Url);

        var wrong = await api.PostAsync<TenantLoginData>("api/company/counter-login", new TenantLoginData { UserEmail = "sara@alwaha.test", UserPassword = "nope" });
        var empty = await api.PostAsync<TenantLoginData>("api/company/counter-login", new TenantLoginData { UserEmail = " ", UserPassword = "" });

        // Both failures come back as an unsuccessful response, with the server's text in Message.
        Assert.Equal((false, "The email or password is not correct."), (wrong!.Success, wrong.Message));
        Assert.Equal("Enter your email and password.", empty!.Message);
    }

    [Fact]
    public async Task A_paired_pc_lists_the_pin_users_and_signs_in_by_pin()
    {
        await using var server = await TestServer.StartAsync();
        // loadData false signs in without fetching master data; these calls need only the PIN and
        // pairing endpoints.
        var omar = await server.SignInAsync("omar@alwaha.test", "counter-2", loadData: false);
        // my-pin answers false until Omar has set a PIN.
        Assert.False((await omar.Api.GetAsync<bool>("api/counter/my-pin"))!.Data);
        var badPassword = await omar.Api.PostAsync<bool>("api/counter/my-pin", new CounterSetPinRequest { Password = "x", Pin = "4321" });
        Assert.Equal("The password is not correct.", badPassword!.Message);
        // Setting a PIN requires the account password: a wrong one is refused with its own
        // message, and the correct one succeeds.
        Assert.True((await omar.Api.PostAsync<bool>("api/counter/my-pin", new CounterSetPinRequest { Password = "counter-2", Pin = "4321" }))!.Success);

        // What PairThisPcAsync sends, and the device triple LoginWindow then sends as the device.
        var paired = (await omar.Api.PostAsync<CounterPairResult>("api/counter/pair", new CounterPairRequest { BranchId = 1, DeviceName = "TILL-1" }))!.Data!;
        // Device calls authenticate with the company id, its secret code and the pairing token
        // rather than a user session, which is why a fresh ApiClient is used.
        var device = (omar.Login.CompanyId, omar.Login.SecretCode, paired.DeviceToken);
        var client = new ApiClient(server.Url);
        var info = (await client.SendAsDeviceAsync<CounterDeviceInfo>(HttpMethod.Get, "api/company/counter/device-info", device))!.Data!;
        Assert.Equal("Riyadh Olaya", info.BranchName);
        // The paired device lists both cashiers, Omar included now that his PIN is set.
        Assert.Equal(["Sara Cashier", "Omar Cashier"], info.Users.Select(u => u.Name));

        var wrongPin = await client.SendAsDeviceAsync<TenantLoginData>(HttpMethod.Post, "api/company/counter/pin-login", device, new PosPinLoginRequest { UserId = 2, Pin = "1234" });
        // User 2 is Omar. 1234 is not his PIN, so pin-login fails with the PIN message, and then
        // the right PIN signs him in.
        Assert.Equal("The PIN is not correct.", wrongPin!.Message);
        var signedIn = await client.SendAsDeviceAsync<TenantLoginData>(HttpMethod.Post, "api/company/counter/pin-login", device, new PosPinLoginRequest { UserId = 2, Pin = "4321" });
        Assert.Equal("Omar Cashier", signedIn!.Data!.UserName);

        // Pairing again with the old token replaces it.
        await omar.Api.PostAsync<CounterPairResult>("api/counter/pair", new CounterPairRequest { BranchId = 1, ReplaceToken = paired.DeviceToken });
        // After pairing again with ReplaceToken, the old token no longer opens device calls, so
        // device-info comes back unsuccessful.
        Assert.False((await client.SendAsDeviceAsync<CounterDeviceInfo>(HttpMethod.Get, "api/company/counter/device-info", device))!.Success);
    }

    [Fact]
    public async Task Master_data_finds_items_by_barcode_unit_barcode_code_and_scale_label()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync();

        // The seeded data holds 5 items and 3 customers, with 240 base units of item 1 on hand.
        Assert.Equal((5, 3, 240m), (session.Data.Items.Count, session.Data.Customers.Count, session.OnHand(1)));
        Assert.Equal((1, 1), (session.FindExact("6281000000011")!.Value.Item.ItemId, session.FindExact("6281000000011")!.Value.UnitId));
        // A pack barcode resolves to unit 2 of the same item, and surrounding spaces are trimmed
        // before the lookup.
        Assert.Equal((1, 2), (session.FindExact(" 6281000000028 ")!.Value.Item.ItemId, session.FindExact("6281000000028")!.Value.UnitId));
        // An item code finds the item as well as a barcode does; an unknown code returns null.
        Assert.Equal(2, session.FindExact("1002")!.Value.Item.ItemId);
        Assert.Null(session.FindExact("7777"));

        var settings = new ClientSettings { ScaleBarcodes = true };
        Assert.True(ScaleBarcode.TryParse("2101002012507", settings, out var label));
        // The label's item code resolves through FindScaleItem to item 2, the item found by code
        // 1002, while 40123 resolves to item 3.
        Assert.Equal(2, session.FindScaleItem(label.ItemCode)!.ItemId);
        Assert.Equal(3, session.FindScaleItem("40123")!.ItemId);
    }

    [Fact]
    public async Task A_posted_sale_takes_its_base_units_out_of_stock_once_however_often_it_is_sent()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync();
        var (posted, sale) = await TestServer.SellAsync(session, 1, ("6281000000028", 2), ("1001", 3));

        // This is the branch's first sale, voucher 1: 2 cartons and 3 singles, 42 with tax.
        Assert.Equal(("RUH-INV-00001", 1, 42m), (posted.FullVchNo, posted.VchNo, posted.TotalAmountWithTax));
        var again = await session.Api.PostAsync<CounterPostResult>("api/counter/invoice", sale.BuildRequest());
        // Sending the same BuildRequest again is recognised as the same sale: the server answers
        // IsDuplicate with the first invoice's id.
        Assert.Equal((true, posted.Id), (again!.Data!.IsDuplicate, again.Data.Id));

        Assert.Null(await session.RefreshStockAsync());
        // Stock falls only once. 2 cartons of 12 base units plus 3 singles is 27, not 54.
        Assert.Equal(240m - 27m, session.OnHand(1));
        var (next, _) = await TestServer.SellAsync(session, 1, ("1001", 1));
        // The duplicate used no number, so the next sale is 00002.
        Assert.Equal("RUH-INV-00002", next.FullVchNo);
    }

    [Fact]
    public async Task A_sale_is_refused_when_the_warehouse_lacks_the_stock()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync();
        var sale = new SalesViewModel(session);
        // Asks for 5 of item 2 in unit 1 against 3 in hand, which the server refuses with the same
        // text SalesViewModel.Validate gives.
        sale.AddItem(session.ItemsById[2], 1, 5);

        var refused = await session.Api.PostAsync<CounterPostResult>("api/counter/invoice", sale.BuildRequest());

        Assert.Equal((false, "Not enough stock of Dates Box 1kg: 3 in hand."), (refused!.Success, refused.Message));
    }

    [Fact]
    public async Task An_estimate_is_saved_without_touching_stock_and_prints_with_its_expiry()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync();
        var sale = new SalesViewModel(session);
        sale.AddItem(session.ItemsById[2], 1, 2);

        // Estimates go to their own endpoint and number series, RUH-EST.
        var saved = (await session.Api.PostAsync<CounterPostResult>("api/counter/estimate", sale.BuildEstimateRequest()))!.Data!;
        var data = (await session.Api.GetAsync<CounterPrintData>($"api/counter/estimate/{saved.Id}/print-data"))!.Data!;

        // 2 boxes at 40 make 80, or 92 with 15% tax, and the expiry is 15 days from today.
        Assert.Equal(("RUH-EST-00001", 92m), (saved.FullVchNo, saved.TotalAmountWithTax));
        Assert.Equal(("Estimate", DateTime.Today.AddDays(15)), (data.DocumentType, data.ExpiryDate));
        Assert.True((await session.Api.PostAsync<CounterPostResult>("api/counter/estimate", sale.BuildEstimateRequest()))!.Data!.IsDuplicate);
        Assert.Null(await session.RefreshStockAsync());
        // Item 2 stays at 3 on hand, since saving the estimate deducted nothing.
        Assert.Equal(3m, session.OnHand(2));
    }

    [Fact]
    public async Task Item_info_shows_this_customers_sales_apart_and_the_stock_by_warehouse()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync();
        // Three sales, numbered in this order: one single to customer 2, two singles to customer
        // 3, one carton to customer 2.
        await TestServer.SellAsync(session, 2, ("1001", 1));
        await TestServer.SellAsync(session, 3, ("1001", 2));
        await TestServer.SellAsync(session, 2, ("6281000000028", 1));

        var history = (await session.Api.GetAsync<ItemSalesHistory>("api/counter/item-history?itemId=1&customerId=2&limit=20"))!.Data!;
        // Customer 2's rows come newest first. The carton row shows list rate 16 and net rate 15
        // after the price-list discount of 1.
        Assert.Equal(["RUH-INV-00003", "RUH-INV-00001"], history.SameCustomer.Select(r => r.FullVchNo));
        Assert.Equal((15m, 16m, "CTN"), (history.SameCustomer[0].NetRate, history.SameCustomer[0].Rate, history.SameCustomer[0].UnitCode));
        // Customer 3's sale, invoice 2, is listed apart in OtherCustomers.
        Assert.Equal("Layla Hassan", Assert.Single(history.OtherCustomers).CustomerName);

        var stock = (await session.Api.GetAsync<List<CounterWarehouseStock>>("api/counter/item-stock?itemId=1"))!.Data!;
        // Olaya Shop holds 240 − (1 + 2 + 12) = 225, while the other warehouses keep their seeded
        // stock.
        Assert.Equal([("Olaya Shop", 225m), ("Olaya Store Room", 600m), ("Corniche Shop", 120m)], stock.Select(s => (s.WarehouseName, s.Qty)));
    }

    [Fact]
    public async Task Todays_sales_list_the_branchs_sales_of_the_day_or_only_mine()
    {
        await using var server = await TestServer.StartAsync();
        var sara = await server.SignInAsync();
        var omar = await server.SignInAsync("omar@alwaha.test", "counter-2");
        await TestServer.SellAsync(sara, 1, ("1001", 1));
        await TestServer.SellAsync(omar, 2, ("1002", 1));

        var all = (await sara.Api.GetAsync<List<CounterInvoiceRow>>($"api/counter/my-invoices?date={DateTime.Today:yyyy-MM-dd}&branchId=1&mineOnly=false"))!.Data!;
        var mine = (await sara.Api.GetAsync<List<CounterInvoiceRow>>($"api/counter/my-invoices?date={DateTime.Today:yyyy-MM-dd}&branchId=1&mineOnly=true"))!.Data!;
        var yesterday = (await sara.Api.GetAsync<List<CounterInvoiceRow>>($"api/counter/my-invoices?date={DateTime.Today.AddDays(-1):yyyy-MM-dd}&branchId=1&mineOnly=false"))!.Data!;

        // With mineOnly false, the branch's day list holds both cashiers' sales, oldest first.
        Assert.Equal(["Sara Cashier", "Omar Cashier"], all.Select(r => r.CreatedBy));
        Assert.Equal((InvoiceStatus.Open, "Sara Cashier"), (Assert.Single(mine).Status, mine[0].CreatedBy));
        // A date with no sales yields an empty list.
        Assert.Empty(yesterday);
    }

    [Fact]
    public async Task A_return_credits_the_picked_quantities_puts_the_stock_back_and_refuses_more_than_is_left()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync();
        var (posted, _) = await TestServer.SellAsync(session, 2, ("6281000000028", 2), ("1002", 1));
        await session.Api.PostAsync<CounterEInvoiceCheck>($"api/counter/invoice/{posted.Id}/einvoice");
        // The e-invoice call runs before the print data is read, and the resulting QR text then
        // serves as a return-source search key.
        var qr = (await session.Api.GetAsync<CounterPrintData>($"api/counter/invoice/{posted.Id}/print-data"))!.Data!.Invoice.EInvoice!.QrCode;

        var byQr = (await session.Api.GetAsync<CounterReturnSource>($"api/counter/return-source?branchId=1&search={Uri.EscapeDataString(qr)}"))!.Data!;
        // The same invoice is found by its QR text or by its voucher number, here typed in lower
        // case.
        var source = (await session.Api.GetAsync<CounterReturnSource>($"api/counter/return-source?branchId=1&search={posted.FullVchNo.ToLower()}"))!.Data!;
        Assert.Equal(posted.Id, byQr.InvoiceId);
        var cartons = source.Lines[0];
        var request = new CounterReturnRequest
        {
            RequestId = Guid.NewGuid(), VchDateTime = DateTime.Now, InvoiceId = posted.Id, BranchId = 1, WarehouseId = 1, RefundNow = true, PayModeId = 1,
            Lines = [new CounterReturnPick { InvoiceDetailId = cartons.InvoiceDetailId, Qty = 1 }],
        };
        var done = (await session.Api.PostAsync<CounterReturnResult>("api/counter/return", request))!.Data!;

        // One carton at 16, less the list discount of 1, is 15, or 17.25 with tax. RefundNow also
        // issues a refund voucher.
        Assert.Equal(("RUH-CN-00001", 17.25m, true, "RUH-RF-00001"), (done.FullVchNo, done.TotalAmountWithTax, done.Refunded, done.RefundFullVchNo));
        Assert.True((await session.Api.PostAsync<CounterReturnResult>("api/counter/return", request))!.Data!.IsDuplicate);
        Assert.Null(await session.RefreshStockAsync());
        // The returned carton puts its 12 base units back onto the 24 the sale took.
        Assert.Equal(240m - 24m + 12m, session.OnHand(1));
        var left = (await session.Api.GetAsync<CounterReturnSource>($"api/counter/return-source?branchId=1&invoiceId={posted.Id}"))!.Data!;
        // Of the 2 cartons sold, 1 can still be returned.
        Assert.Equal(1m, left.Lines[0].RemainingQty);

        request.RequestId = Guid.NewGuid();
        request.Lines[0].Qty = 2;
        var refused = await session.Api.PostAsync<CounterReturnResult>("api/counter/return", request);
        // A new RequestId makes this a fresh attempt rather than a duplicate, and 2 cartons exceed
        // the 1 left.
        Assert.Equal((false, "Only 1 of Mineral Water 330ml can still be returned."), (refused!.Success, refused.Message));

        request.Lines[0].Qty = 1;
        request.RefundNow = false;
        var onAccount = (await session.Api.PostAsync<CounterReturnResult>("api/counter/return", request))!.Data!;
        // Without RefundNow no refund voucher is made, and the credit note's 17.25 shows as the
        // customer's available credit.
        Assert.Equal((false, (string?)null), (onAccount.Refunded, onAccount.RefundFullVchNo));
        var balances = (await session.Api.PostAsync<List<PartyBalanceRow>>("api/counter/report/customer-balances", new CounterReportRequest { BranchId = 1 }))!.Data!;
        Assert.Equal(17.25m, Assert.Single(balances).AvailableCredits);
    }

    [Fact]
    public async Task Reports_of_each_group_add_up_the_branchs_sales_returns_and_tax()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync();
        var (cash, _) = await TestServer.SellAsync(session, 1, ("1002", 1), ("1004", 1));
        var credit = new SalesViewModel(session);
        credit.SetCustomer(session.CustomersById[2]);
        credit.IsCredit = true;
        credit.AddItem(session.ItemsById[2], 1, 1);
        var creditPosted = (await session.Api.PostAsync<CounterPostResult>("api/counter/invoice", credit.BuildRequest()))!.Data!;
        // Report posts a CounterReportRequest for branch 1, with an optional customer, to the
        // named report endpoint and returns its rows.
        async Task<List<T>> Report<T>(string name, int? customerId = null) =>
            (await session.Api.PostAsync<List<T>>("api/counter/report/" + name, new CounterReportRequest { BranchId = 1, CustomerId = customerId }))!.Data!;

        var day = Assert.Single(await Report<SalesSummaryRow>("sales-summary"));
        // The cash sale's 40 + 25 and the credit sale's 40 give 105 of sales. Tax is 15% of the 80
        // standard-rated, 12, for 117 in all.
        Assert.Equal((2, 105m, 12m, 117m), (day.InvoiceCount, day.Sales, day.Tax, day.SalesWithTax));

        var statement = await Report<PartyLedgerRow>("customer-statement", 2);
        Assert.Equal(["Opening", "Line"], statement.Select(r => r.RowType));
        Assert.Equal(creditPosted.TotalAmountWithTax, statement[^1].Balance);
        // The unpaid credit invoice, 40 plus 6 tax, is the 46 in the current aging bucket.
        Assert.Equal(46m, Assert.Single(await Report<AgingSummaryRow>("aging-summary")).Current);

        var tax = await Report<TaxSummaryRow>("output-tax");
        // Both invoices carry the 15% item, while only the cash sale has the zero-rated one.
        Assert.Equal([("VAT 15%", 2, 80m, 12m), ("Zero rated", 1, 25m, 0m)], tax.Select(t => (t.TaxName, t.DocumentCount, t.TaxableAmount, t.TaxAmount)));
        Assert.Equal("VATEX-SA-35", tax[1].Category);
        // Only the cash sale produced a payment row.
        Assert.Equal(cash.Id, (await Report<PaymentReceivedRow>("payments-received")).Single().PaymentId);
        // Without a CustomerId, the customer statement comes back unsuccessful.
        Assert.False((await session.Api.PostAsync<List<PartyLedgerRow>>("api/counter/report/customer-statement", new CounterReportRequest { BranchId = 1 }))!.Success);
    }

    [Fact]
    public async Task Signing_out_ends_the_session_and_the_next_call_raises_session_expired()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync(loadData: false);
        var expired = 0;
        // Counting the event shows it fires exactly once.
        session.Api.SessionExpired += () => expired++;

        Assert.True((await session.Api.PostAsync<bool>("api/company/tenant-logout"))!.Data);
        // LoadMasterDataAsync returns the message as a string rather than throwing once the
        // sign-in has ended.
        var after = await session.LoadMasterDataAsync();

        Assert.Equal("Your sign-in has ended. Please sign in again.", after);
        Assert.Equal(1, expired);
    }
}
