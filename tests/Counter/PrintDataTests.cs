using ObsaLia.Counter.Services;
using ObsaLia.Models;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.NonDBModels;
using ObsaLia.Models.TransModels.SalesModels;

namespace ObsaLia.Tests.Counter;

public class PrintDataTests
{
    [Fact]
    public async Task A_posted_sale_gets_its_qr_code_and_prints_from_the_servers_data()
    {
        await using var server = await TestServer.StartAsync();
        var session = await server.SignInAsync();
        // Sells one each of three items to customer 2; the posted record supplies the voucher
        // number and total checked below.
        var (posted, _) = await TestServer.SellAsync(session, 2, ("1002", 1), ("1004", 1), ("6281000000011", 1));

        // The ZATCA check PrintService makes before printing.
        var check = await session.Api.PostAsync<CounterEInvoiceCheck>($"api/counter/invoice/{posted.Id}/einvoice");
        Assert.Null(check!.Data!.Problem);
        var data = (await session.Api.GetAsync<CounterPrintData>($"api/counter/invoice/{posted.Id}/print-data"))!.Data!;
        // The third argument, 100, is the amount tendered, so Change comes out as 100 minus the
        // sale's total with tax.
        var set = InvoiceDataSet.Build(data, session, 100m);

        var invoice = set.Tables["Invoice"]!.Rows[0];
        Assert.Equal((posted.FullVchNo, "Standard", "Cash"), (invoice["InvoiceNo"], invoice["InvoiceType"], invoice["InvoiceMode"]));
        Assert.Equal(data.Invoice.EInvoice!.QrCode, invoice["QrCodeText"]);
        var tlv = Convert.FromBase64String(data.Invoice.EInvoice.QrCode);
        // The QR text is Base64 of tag-length-value records: byte 1 holds the first value's length
        // and the value starts at byte 2. That first value is the company's legal name, unlike the
        // short name in the Company table.
        Assert.Equal("Al Waha Retail Trading Co.", System.Text.Encoding.UTF8.GetString(tlv, 2, tlv[1]));
        Assert.Equal(100m - posted.TotalAmountWithTax, invoice["Change"]);
        Assert.Equal("Al Waha Retail", set.Tables["Company"]!.Rows[0]["Name"]);
        Assert.Equal(3, set.Tables["Lines"]!.Rows.Count);
        var taxes = set.Tables["Taxes"]!.Rows.Cast<System.Data.DataRow>().ToDictionary(r => (string)r["TaxName"], r => (decimal)r["TaxAmount"]);
        Assert.Equal(new Dictionary<string, decimal> { ["VAT 15%"] = 6.23m, ["Zero rated"] = 0m }, taxes);

        var html = (await session.Api.GetAsync<string>($"api/invoice/{posted.Id}/preview-html?forPrint=true"))!.Data!;
        Assert.Contains(posted.FullVchNo, html);
    }

    /// <summary>
    /// An explicit e-invoice type wins. With none, a non-blank customer VAT number gives Standard,
    /// and a null or whitespace one gives Simplified.
    /// </summary>
    [Theory]
    [InlineData(null, "310987654300003", "Standard")]
    [InlineData(null, " ", "Simplified")]
    [InlineData(eInvoiceType.B2C, "310987654300003", "Simplified")]
    [InlineData(eInvoiceType.B2B, null, "Standard")]
    public void The_invoice_type_is_the_explicit_one_or_follows_the_vat_number(eInvoiceType? type, string? vat, string expected)
    {
        var session = new CounterSession(new ClientSettings(), new ApiClient("http://127.0.0.1/"), new TenantLoginData { UserName = "Sara" });
        var data = new CounterPrintData { Invoice = new InvoiceMaster { EInvoiceType = type, CustomerTaxNumber = vat, Client = new Client { ClientName = "A" } } };

        Assert.Equal(expected, InvoiceDataSet.Build(data, session).Tables["Invoice"]!.Rows[0]["InvoiceType"]);
    }

    [Fact]
    public void The_built_in_receipt_reads_only_tables_and_columns_the_data_set_has()
    {
        var report = System.Xml.Linq.XDocument.Load(RdlcPrinter.BuiltInReportPath);
        var data = InvoiceDataSet.CreateEmpty();

        var dataSets = report.Descendants().Where(e => e.Name.LocalName == "DataSet").ToList();
        // The report must declare exactly these four datasets, in this order, and each DataField
        // must name a column of the table with its dataset's name.
        Assert.Equal(["Company", "Invoice", "Lines", "Taxes"], dataSets.Select(d => (string)d.Attribute("Name")!));
        foreach (var dataSet in dataSets)
            Assert.All(dataSet.Descendants().Where(e => e.Name.LocalName == "DataField"),
                field => Assert.NotNull(data.Tables[(string)dataSet.Attribute("Name")!]!.Columns[field.Value]));
    }
}
