/*
 * Builds a self-contained ReportViewer DataSet for one saved invoice from in-memory objects.
 * CreateEmpty defines four tables (Company, Invoice, Lines, Taxes) and links Invoice to Lines and
 * Taxes by invoice Id. Build fills that schema with one Company row, one Invoice row, a row per
 * detail line and a row per tax group. Display text is taken from the invoice first and looked up
 * in the session only when missing. Every row is added positionally, so its values must follow the
 * column order set in CreateEmpty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ObsaLia.Models;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.TransModels.SalesModels;

namespace ObsaLia.Counter.Services;

/// <summary>
/// Shapes a saved invoice (+ tenant company) into a self-contained .NET
/// <see cref="DataSet"/> for Microsoft ReportViewer. No database connection is
/// involved.
/// </summary>
public static class InvoiceDataSet
{
    /// <summary>
    /// Becomes the DataSet's name when CreateEmpty constructs it.
    /// </summary>
    public const string Name = "FiscalInvoice";

    /// <summary>Columns of the Invoice table.</summary>
    private static readonly (string Name, Type Type)[] InvoiceColumns =
    [
        ("Id", typeof(int)),
        ("InvoiceNo", typeof(string)),
        ("VchNo", typeof(int)),
        ("InvoiceDate", typeof(DateTime)),
        ("InvoiceMode", typeof(string)),
        ("PayMode", typeof(string)),
        ("DueDate", typeof(DateTime)),
        ("BranchName", typeof(string)),
        ("WarehouseName", typeof(string)),
        ("CustomerCode", typeof(string)),
        ("CustomerName", typeof(string)),
        ("CustomerRegionalName", typeof(string)),
        ("CustomerAddress", typeof(string)),
        ("CustomerVatNumber", typeof(string)),
        ("CustomerPhone", typeof(string)),
        ("SalesmanName", typeof(string)),
        ("Note", typeof(string)),
        ("RefNumber", typeof(string)),
        ("CurrencyCode", typeof(string)),
        ("CashierName", typeof(string)),
        ("TotalAmount", typeof(decimal)),
        ("TotalLineDiscount", typeof(decimal)),
        ("BillDiscount", typeof(decimal)),
        ("TotalDiscount", typeof(decimal)),
        ("TotalTaxable", typeof(decimal)),
        ("TotalTax", typeof(decimal)),
        ("RoundOff", typeof(decimal)),
        ("GrandTotal", typeof(decimal)),
        ("Tendered", typeof(decimal)),
        ("Change", typeof(decimal)),
        ("ItemCount", typeof(int)),
        ("TotalQty", typeof(decimal)),
        ("EInvoiceStatus", typeof(string)),
        ("QrCodeText", typeof(string)),
        ("QrImage", typeof(byte[])),
        ("NotClearedNote", typeof(string)),
        ("InvoiceType", typeof(string)),
        ("SupplyDate", typeof(DateTime)),
        ("CustomerCrNumber", typeof(string)),
        ("CustomerBuildingNo", typeof(string)),
        ("CustomerStreetName", typeof(string)),
        ("CustomerDistrict", typeof(string)),
        ("CustomerCity", typeof(string)),
        ("CustomerPostalCode", typeof(string)),
        ("CustomerAdditionalNo", typeof(string)),
        ("CustomerCountry", typeof(string)),
        ("DocumentType", typeof(string)),
        ("OriginalInvoiceNo", typeof(string)),
        ("OriginalInvoiceDate", typeof(DateTime)),
        ("Reason", typeof(string)),
        ("ExpiryDate", typeof(DateTime))
    ];

    public static DataSet CreateEmpty()
    {
        // Each table's column order, fixed by the AddColumns calls below, is the order Build must
        // pass its values to Rows.Add.
        DataSet ds = new(Name);
        DataTable company = ds.Tables.Add("Company");
        AddColumns(company,
            ("Name", typeof(string)),
            ("RegName", typeof(string)),
            ("RegionalName", typeof(string)),
            ("CrNumber", typeof(string)),
            ("VatNumber", typeof(string)),
            ("Address", typeof(string)),
            ("BuildingNo", typeof(string)),
            ("StreetName", typeof(string)),
            ("District", typeof(string)),
            ("PostalCode", typeof(string)),
            ("AdditionalNo", typeof(string)),
            ("Logo", typeof(byte[])),
            ("City", typeof(string)),
            ("Country", typeof(string)));

        // The Invoice columns live in a shared static array, and Build's Invoice row must list its
        // values in exactly that sequence.
        DataTable invoice = ds.Tables.Add("Invoice");
        AddColumns(invoice, InvoiceColumns);

        DataTable lines = ds.Tables.Add("Lines");
        AddColumns(lines,
            ("InvoiceId", typeof(int)),
            ("LineNo", typeof(int)),
            ("ItemCode", typeof(string)),
            ("ItemName", typeof(string)),
            ("ItemRegionalName", typeof(string)),
            ("Description", typeof(string)),
            ("UnitCode", typeof(string)),
            ("Qty", typeof(decimal)),
            ("Rate", typeof(decimal)),
            ("Amount", typeof(decimal)),
            ("Discount", typeof(decimal)),
            ("NetRate", typeof(decimal)),
            ("Taxable", typeof(decimal)),
            ("TaxName", typeof(string)),
            ("TaxRate", typeof(decimal)),
            ("TaxAmount", typeof(decimal)),
            ("Total", typeof(decimal)));

        DataTable taxes = ds.Tables.Add("Taxes");
        AddColumns(taxes,
            ("InvoiceId", typeof(int)),
            ("TaxName", typeof(string)),
            ("TaxRate", typeof(decimal)),
            ("Taxable", typeof(decimal)),
            ("TaxAmount", typeof(decimal)));

        // The last argument, false, creates the relations without unique or foreign-key
        // constraints, so child rows are not checked against an Invoice row.
        ds.Relations.Add("Invoice_Lines", invoice.Columns["Id"], lines.Columns["InvoiceId"], false);
        ds.Relations.Add("Invoice_Taxes", invoice.Columns["Id"], taxes.Columns["InvoiceId"], false);
        return ds;
    }

    /// <summary>
    /// Build a filled DataSet for one invoice / sales-return doc. Lookup names
    /// are resolved from session only for display — never to compute money.
    /// </summary>
    public static DataSet Build(ObsaLia.Models.CounterModels.CounterPrintData data, CounterSession session,
        decimal tendered = 0)
    {
        // Starts from a fresh schema on each call, so a returned DataSet holds exactly one
        // invoice.
        DataSet ds = CreateEmpty();
        InvoiceMaster inv = data.Invoice;
        TenantCompany? company = data.Company;
        var co = ds.Tables["Company"]!.Rows;
        // Values map positionally onto the Company columns. A null company leaves every company
        // field empty, and a missing logo goes in as DBNull. The country comes from the print data
        // first, then from the company's country name.
        co.Add(company?.Name, company?.CompanyRegName, company?.CompanyRegRegionalName,
            company?.CompanyRegNumber, company?.CompanyVatRegNumber, company?.CompanyAddress,
            company?.BuildingNo, company?.StreetName, company?.District, company?.PostalCode,
            company?.AdditionalNo,
            (object?)company?.LogoImage ?? System.DBNull.Value,
            data.CompanyCity,
            data.CompanyCountry ?? company?.country?.Name);

        // The session's customer cache is checked first, and the invoice's own Client is the
        // fallback when the id is not cached.
        Client? customer = session.CustomersById.GetValueOrDefault(inv.CustomerId) ?? inv.Client;
        // An empty or null QR string becomes DBNull in the row. A non-empty string that is not
        // valid Base64 makes Convert.FromBase64String throw.
        byte[]? qr = string.IsNullOrEmpty(data.QrImageBase64)
            ? null
            : System.Convert.FromBase64String(data.QrImageBase64);
        // A pay-mode name stored on the invoice wins; otherwise it is found by PayModeId in the
        // session list and stays null if none matches.
        string? payModeName = inv.PayModeName ??
            session.PayModes.FirstOrDefault(p => p.Id == inv.PayModeId)?.ModeName;

        var inv2 = ds.Tables["Invoice"]!.Rows;
        // The order here must match InvoiceColumns one for one. Change is shown only when
        // something was tendered. For example, tendered 100 against a grand total of 86.25 gives
        // 13.75, tendered 50 gives 0 through Math.Max, and tendered 0 gives 0. Any InvoiceMode
        // other than Credit prints as Cash. SupplyDate repeats the voucher date, and ItemCount
        // counts detail lines, not quantities.
        inv2.Add(inv.Id, inv.FullVchNo, inv.VchNo, inv.VchDateTime,
            inv.InvoiceMode == ObsaLia.Models.InvoiceMode.Credit ? "Credit" : "Cash",
            payModeName,
            (object?)inv.DueDate ?? System.DBNull.Value,
            inv.BranchName, inv.WarehouseName,
            inv.CustomerCode ?? customer?.ClientCode,
            inv.CustomerName ?? customer?.ClientName,
            customer?.RegionalName,
            inv.CustomerBillAddress ?? customer?.BillAddress,
            inv.CustomerTaxNumber ?? customer?.VatRegNo,
            customer?.PhoneNo,
            inv.SalesmanName, inv.Note, inv.RefNumber,
            inv.CurrencyCode ?? session.BaseCurrency?.CurrencyCode,
            session.Login.UserName,
            inv.TotalAmount, inv.TotalLineDiscount, inv.DocumentDiscountAmount,
            inv.TotalDiscountAmount, inv.TotalTaxableAmount, inv.TotalTaxAmount,
            inv.RoundOffAmount, inv.TotalAmountWithTax,
            tendered, tendered > 0 ? System.Math.Max(0, tendered - inv.TotalAmountWithTax) : 0,
            inv.Details.Count,
            inv.Details.Sum(d => d.Qty),
            inv.EInvoice?.Status.ToString(),
            inv.EInvoice?.QrCode,
            (object?)qr ?? System.DBNull.Value,
            data.PrintBlockedReason,
            IsStandard(inv, customer) ? "Standard" : "Simplified",
            inv.VchDateTime,
            customer?.CompanyRegNumber,
            customer?.BuildingNo,
            customer?.StreetName,
            customer?.District,
            customer?.CityName,
            customer?.PostalCode,
            customer?.AdditionalNo,
            customer?.CountryName,
            data.DocumentType,
            data.OriginalInvoiceNo,
            (object?)data.OriginalInvoiceDate ?? System.DBNull.Value,
            data.Reason,
            (object?)data.ExpiryDate ?? System.DBNull.Value);

        DataTable lines = ds.Tables["Lines"]!;
        // Lines are written in LineNo order whatever the order of the Details collection.
        foreach (InvoiceDetail d in inv.Details.OrderBy(d => d.LineNo))
        {
            // The cached item only fills in codes, names and units the detail line lacks. It stays
            // null when the item id is not in the session.
            Item? item = session.ItemsById.GetValueOrDefault(d.ItemId);
            // The printed rate comes from the session tax list and is 0 when TaxId matches no tax.
            // The line's tax name, by contrast, is taken from the detail itself.
            decimal taxRate = session.Taxes.FirstOrDefault(t => t.Id == d.TaxId)?.Rate ?? 0;
            // The unit code comes from the detail first, then from the item's unit matching
            // UnitId. Money values are copied from the detail unchanged.
            lines.Rows.Add(inv.Id, d.LineNo,
                d.ItemCode ?? item?.ItemCode,
                d.ItemName ?? item?.ItemName,
                item?.RegionalName,
                d.Description,
                d.UnitCode ?? item?.Units?.FirstOrDefault(u => u.UnitId == d.UnitId)?.UnitCode,
                d.Qty, d.Rate, d.LineAmount, d.TotalDiscount, d.DiscRate,
                d.LineTaxableAmount, d.TaxName, taxRate, d.LineTaxAmount,
                d.LineAmountWithTax);
        }

        // Tax breakdown.
        DataTable taxes = ds.Tables["Taxes"]!;
        // One Taxes row is written per distinct TaxId, with sums over its lines. For example, two
        // lines with the same TaxId, taxable 100 and 50 and tax 15 and 7.5, give a single row of
        // 150 and 22.5.
        foreach (var g in inv.Details.GroupBy(d => d.TaxId))
        {
            // An unknown TaxId still yields a row: its name comes from the group's first line and
            // its rate is 0.
            var tax = session.Taxes.FirstOrDefault(t => t.Id == g.Key);
            taxes.Rows.Add(inv.Id, tax?.Name ?? g.First().TaxName, tax?.Rate ?? 0,
                g.Sum(d => d.LineTaxableAmount), g.Sum(d => d.LineTaxAmount));
        }

        // The caller receives a DataSet named FiscalInvoice holding all four tables.
        return ds;
    }

    /// <summary>An explicit e-invoice type wins; otherwise a customer with a VAT
    /// number gets a Standard invoice and everyone else a Simplified one.</summary>
    private static bool IsStandard(InvoiceMaster inv, Client? customer)
    {
        // In the fallback, the invoice's own tax number is checked before the customer's VAT
        // number. A blank or whitespace-only value leads to Simplified.
        return inv.EInvoiceType switch
        {
            eInvoiceType.B2B => true,
            eInvoiceType.B2C => false,
            _ => !string.IsNullOrWhiteSpace(inv.CustomerTaxNumber ?? customer?.VatRegNo)
        };
    }

    /// <summary>
    /// Columns are appended in array order, and that order is what the positional Rows.Add calls in
    /// Build depend on.
    /// </summary>
    private static void AddColumns(DataTable table, params (string Name, Type Type)[] columns)
    {
        foreach ((string name, Type type) in columns)
        {
            table.Columns.Add(name, type);
        }
    }
}
