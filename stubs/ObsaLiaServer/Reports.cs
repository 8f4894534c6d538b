// Part of the back-office server stand-in (see Program.cs): the counter's reports, worked out from
// the invoices and credit notes held, for the request's branch, dates and customer.
using ObsaLia.Models;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.MasterModels;
using ObsaLia.Models.ReportModels;
using ObsaLia.Models.TransModels.SalesModels;

namespace ObsaLia.Server;

public partial class Store
{
    public (object?, string?) Report(Session session, string name, CounterReportRequest request)
    {
        if (Branch(session, request.BranchId) is null) return (null, "You have no access to this branch.");
        var (from, to) = (request.FromDate.Date, request.ToDate.Date);
        bool Mine(int branchId, int customerId) => branchId == request.BranchId && (request.CustomerId is null || request.CustomerId == customerId);
        // As-of reports take everything up to the end of ToDate; the others the range.
        var upTo = Invoices.Where(i => Mine(i.BranchId, i.CustomerId) && i.VchDateTime.Date <= to).ToList();
        var notesUpTo = CreditNotes.Where(c => Mine(c.BranchId, c.CustomerId) && c.VchDateTime.Date <= to).ToList();
        var invoices = upTo.Where(i => i.VchDateTime.Date >= from).ToList();
        var notes = notesUpTo.Where(c => c.VchDateTime.Date >= from).ToList();

        object rows = name switch
        {
            "sales-summary" => invoices.Select(i => i.VchDateTime.Date).Concat(notes.Select(c => c.VchDateTime.Date)).Distinct().Order()
                .Select(day => SalesSummary(day, invoices.Where(i => i.VchDateTime.Date == day).ToList(), notes.Where(c => c.VchDateTime.Date == day).ToList())).ToList(),
            "sales-by-item" => Shares(SalesByItem(invoices, notes), r => r.NetSales, (r, share) => r.SharePercent = share),
            "sales-by-customer" => Shares(SalesByCustomer(invoices, notes), r => r.NetSales, (r, share) => r.SharePercent = share),
            "invoice-details" => invoices.Select(InvoiceDetails).ToList(),
            "sales-returns" => notes.Select(c => new SalesReturnRow
            {
                CreditNoteId = c.Id, FullVchNo = c.FullVchNo, VchDateTime = c.VchDateTime, CustomerName = c.CustomerName, InvoiceNo = c.SourceInvoiceFullVchNo,
                BranchName = c.BranchName, Reason = c.Reason, Status = (int)c.Status, StatusText = c.Status.ToString(), Amount = c.TotalTaxableAmount,
                Tax = c.TotalTaxAmount, Total = c.TotalAmountWithTax, Balance = c.RemainingAmount,
            }).ToList(),
            "payments-received" => invoices.Where(i => i.InvoiceMode == InvoiceMode.Cash).Select(i => new PaymentReceivedRow
            {
                PaymentId = i.Id, FullVchNo = i.FullVchNo, VchDateTime = i.VchDateTime, CustomerName = i.CustomerName, BranchName = i.BranchName,
                PayModeName = i.PayModeName, DepositAccName = i.PayModeName, CurrencyCode = i.CurrencyCode, AmountReceived = i.TotalAmountWithTax,
                AmountApplied = i.TotalAmountWithTax, Note = i.Note,
            }).ToList(),
            "customer-balances" => upTo.Select(i => i.CustomerId).Concat(notesUpTo.Select(c => c.CustomerId)).Distinct().Select(id =>
            {
                var owed = upTo.Where(i => i.CustomerId == id && i.InvoiceMode == InvoiceMode.Credit).Sum(i => i.TotalAmountWithTax);
                var credits = notesUpTo.Where(c => c.CustomerId == id).Sum(c => c.RemainingAmount);
                return new PartyBalanceRow { PartyId = id, PartyName = Customer(id)?.ClientName!, PartyCode = Customer(id)?.ClientCode!, DocumentBalance = owed, AvailableCredits = credits, NetBalance = owed - credits };
            }).Where(r => r.DocumentBalance != 0 || r.AvailableCredits != 0).OrderBy(r => r.PartyName).ToList(),
            "aging-summary" => upTo.Where(i => i.InvoiceMode == InvoiceMode.Credit).GroupBy(i => i.CustomerId).Select(g => Aging(g.Key, g.ToList(), to)).OrderBy(r => r.PartyName).ToList(),
            "customer-statement" => request.CustomerId is { } customerId ? Statement(customerId, upTo, notesUpTo, from) : "Choose a customer for this report.",
            "output-tax" => TaxSummary(invoices.SelectMany(i => i.Details.Select(d => (i.Id, d.TaxId, d.LineTaxableAmount, d.LineTaxAmount)))),
            "return-tax" => TaxSummary(notes.SelectMany(c => c.Details.Select(d => (c.Id, d.TaxId, d.LineTaxableAmount, d.LineTaxAmount)))),
            "tax-by-customer" => invoices.Select(i => i.CustomerId).Concat(notes.Select(c => c.CustomerId)).Distinct().Select(id => TaxByCustomer(id, invoices, notes)).OrderBy(r => r.PartyName).ToList(),
            "tax-details" => invoices.SelectMany(i => i.Details.GroupBy(d => d.TaxId).Select(g => TaxDetail(i, g.Key, g.Sum(d => d.LineTaxableAmount), g.Sum(d => d.LineTaxAmount)))).ToList(),
            _ => $"There is no report \"{name}\".",
        };
        return rows is string error ? (null, error) : (rows, null);
    }

    private static SalesSummaryRow SalesSummary(DateTime day, List<InvoiceMaster> invoices, List<CreditNoteMaster> notes)
    {
        var returns = notes.Sum(c => c.TotalTaxableAmount);
        return new SalesSummaryRow
        {
            PeriodStart = day, InvoiceCount = invoices.Count, GrossSales = invoices.Sum(i => i.TotalAmount), Discount = invoices.Sum(i => i.TotalDiscountAmount),
            Sales = invoices.Sum(i => i.TotalTaxableAmount), Tax = invoices.Sum(i => i.TotalTaxAmount), SalesWithTax = invoices.Sum(i => i.TotalAmountWithTax),
            Returns = returns, NetSales = invoices.Sum(i => i.TotalTaxableAmount) - returns,
        };
    }

    /// <summary>Each row's share of the rows' net sales, in percent.</summary>
    private static List<T> Shares<T>(List<T> rows, Func<T, decimal> net, Action<T, decimal> setShare)
    {
        var total = rows.Sum(net);
        foreach (var row in rows) setShare(row, total == 0 ? 0 : Math.Round(net(row) * 100 / total, 1));
        return rows;
    }

    private List<SalesByItemRow> SalesByItem(List<InvoiceMaster> invoices, List<CreditNoteMaster> notes)
    {
        var sold = invoices.SelectMany(i => i.Details).Select(d => (d.ItemId, Qty: d.Qty * Pack(Item(d.ItemId)!, d.UnitId), Amount: d.LineTaxableAmount, Returned: false));
        var back = notes.SelectMany(c => c.Details).Select(d => (d.ItemId, Qty: d.Qty * Pack(Item(d.ItemId)!, d.UnitId), Amount: d.LineTaxableAmount, Returned: true));
        return sold.Concat(back).GroupBy(l => l.ItemId).Select(g =>
        {
            var item = Item(g.Key)!;
            var (qty, sales) = (g.Where(l => !l.Returned).Sum(l => l.Qty), g.Where(l => !l.Returned).Sum(l => l.Amount));
            var (qtyBack, returns) = (g.Where(l => l.Returned).Sum(l => l.Qty), g.Where(l => l.Returned).Sum(l => l.Amount));
            return new SalesByItemRow
            {
                ItemId = item.ItemId, ItemCode = item.ItemCode, ItemName = item.ItemName, CategoryName = item.CatName, BaseUnitCode = item.BaseUnitCode,
                QtySold = qty, Sales = sales, AveragePrice = qty == 0 ? 0 : Math.Round(sales / qty, 2), QtyReturned = qtyBack, Returns = returns,
                NetQty = qty - qtyBack, NetSales = sales - returns,
            };
        }).OrderByDescending(r => r.NetSales).ToList();
    }

    private List<SalesByGroupRow> SalesByCustomer(List<InvoiceMaster> invoices, List<CreditNoteMaster> notes) =>
        invoices.Select(i => i.CustomerId).Concat(notes.Select(c => c.CustomerId)).Distinct().Select(id =>
        {
            var (mine, back) = (invoices.Where(i => i.CustomerId == id).ToList(), notes.Where(c => c.CustomerId == id).ToList());
            var (sales, returns) = (mine.Sum(i => i.TotalTaxableAmount), back.Sum(c => c.TotalTaxableAmount));
            return new SalesByGroupRow
            {
                GroupId = id, GroupName = Customer(id)?.ClientName ?? "", GroupCode = Customer(id)?.ClientCode, InvoiceCount = mine.Count, Sales = sales,
                Tax = mine.Sum(i => i.TotalTaxAmount), SalesWithTax = mine.Sum(i => i.TotalAmountWithTax), Returns = returns, NetSales = sales - returns,
            };
        }).OrderByDescending(r => r.NetSales).ToList();

    private static InvoiceDetailsRow InvoiceDetails(InvoiceMaster i)
    {
        var paid = i.InvoiceMode == InvoiceMode.Cash ? i.TotalAmountWithTax : 0;
        return new InvoiceDetailsRow
        {
            InvoiceId = i.Id, FullVchNo = i.FullVchNo, VchDateTime = i.VchDateTime, DueDate = i.DueDate, CustomerName = i.CustomerName, SalesManName = i.SalesmanName,
            BranchName = i.BranchName, Status = (int)i.Status, StatusText = i.Status.ToString(), PaymentStatus = (int)i.PaymentStatus, InvoiceMode = (int)i.InvoiceMode,
            CurrencyCode = i.CurrencyCode, Sales = i.TotalTaxableAmount, Tax = i.TotalTaxAmount, Total = i.TotalAmountWithTax, Paid = paid,
            BalanceDue = i.TotalAmountWithTax - paid,
            DaysOverdue = paid < i.TotalAmountWithTax && i.DueDate < DateTime.Today ? (DateTime.Today - i.DueDate.Value.Date).Days : 0,
        };
    }

    /// <summary>A customer's unpaid credit sales at the as-of date, by days past their due date:
    /// not yet due, 1-15, 16-30, 31-45 and over 45.</summary>
    private AgingSummaryRow Aging(int customerId, List<InvoiceMaster> invoices, DateTime asOf)
    {
        var row = new AgingSummaryRow { PartyId = customerId, PartyName = Customer(customerId)?.ClientName!, PartyCode = Customer(customerId)?.ClientCode!, DocumentCount = invoices.Count };
        foreach (var invoice in invoices)
        {
            var overdue = (asOf - (invoice.DueDate ?? invoice.VchDateTime).Date).Days;
            var amount = invoice.TotalAmountWithTax;
            if (overdue <= 0) row.Current += amount;
            else if (overdue <= 15) row.Bucket1 += amount;
            else if (overdue <= 30) row.Bucket2 += amount;
            else if (overdue <= 45) row.Bucket3 += amount;
            else row.Bucket4 += amount;
            row.Total += amount;
        }
        return row;
    }

    /// <summary>The customer's opening balance at the start of the range, then each sale, payment,
    /// return and refund with the running balance (positive: the customer owes).</summary>
    private List<PartyLedgerRow> Statement(int customerId, List<InvoiceMaster> invoices, List<CreditNoteMaster> notes, DateTime from)
    {
        var customer = Customer(customerId);
        var moves = new List<(DateTime Date, int Id, string Type, string Number, decimal Debit, decimal Credit)>();
        foreach (var i in invoices.Where(i => i.CustomerId == customerId))
        {
            moves.Add((i.VchDateTime, i.Id, "Invoice", i.FullVchNo, i.TotalAmountWithTax, 0));
            // A cash sale is paid at the counter.
            if (i.InvoiceMode == InvoiceMode.Cash) moves.Add((i.VchDateTime, i.Id, "Payment", i.FullVchNo, 0, i.TotalAmountWithTax));
        }
        foreach (var c in notes.Where(c => c.CustomerId == customerId))
        {
            moves.Add((c.VchDateTime, c.Id, "Credit note", c.FullVchNo, 0, c.TotalAmountWithTax));
            if (_refunds.TryGetValue(c.Id, out var refund)) moves.Add((c.VchDateTime, c.Id, "Refund", refund, c.TotalAmountWithTax, 0));
        }
        moves = moves.OrderBy(m => m.Date).ToList();
        var balance = moves.Where(m => m.Date.Date < from).Sum(m => m.Debit - m.Credit);
        var rows = new List<PartyLedgerRow> { Ledger("Opening", from, 0, "", "", 0, 0, balance) };
        foreach (var m in moves.Where(m => m.Date.Date >= from))
        {
            balance += m.Debit - m.Credit;
            rows.Add(Ledger("Line", m.Date, m.Id, m.Type, m.Number, m.Debit, m.Credit, balance));
        }
        return rows;

        PartyLedgerRow Ledger(string rowType, DateTime date, int id, string type, string number, decimal debit, decimal credit, decimal runningBalance) => new()
        {
            PartyId = customerId, PartyName = customer?.ClientName!, PartyCode = customer?.ClientCode, RowType = rowType, TranDate = date, RefTrId = id, RefType = type,
            DocumentNo = number, Narration = type == "" ? "" : $"{type} {number}", Debit = debit, Credit = credit, Balance = runningBalance,
            BalanceSide = runningBalance >= 0 ? "Dr" : "Cr",
        };
    }

    private string Category(int taxId) => Tax(taxId) is not { } tax ? "Out of scope"
        : !string.IsNullOrEmpty(tax.ZatcaExemptionCode) ? tax.ZatcaExemptionCode
        : tax.Rate > 0 ? "Standard rated" : "Zero rated";

    private List<TaxSummaryRow> TaxSummary(IEnumerable<(int DocumentId, int TaxId, decimal Taxable, decimal Tax)> lines) =>
        lines.GroupBy(l => l.TaxId).Select(g => new TaxSummaryRow
        {
            TaxName = Tax(g.Key)?.Name ?? "No Tax", TaxRate = Tax(g.Key)?.Rate ?? 0, Category = Category(g.Key), DocumentCount = g.Select(l => l.DocumentId).Distinct().Count(),
            TaxableAmount = g.Sum(l => l.Taxable), TaxAmount = g.Sum(l => l.Tax), TotalAmount = g.Sum(l => l.Taxable + l.Tax),
        }).OrderBy(r => r.TaxName).ToList();

    private TaxPartyRow TaxByCustomer(int customerId, List<InvoiceMaster> invoices, List<CreditNoteMaster> notes)
    {
        var (mine, back) = (invoices.Where(i => i.CustomerId == customerId).ToList(), notes.Where(c => c.CustomerId == customerId).ToList());
        var customer = Customer(customerId);
        var row = new TaxPartyRow
        {
            PartyId = customerId, PartyName = customer?.ClientName!, PartyCode = customer?.ClientCode!, PartyVatNo = customer?.VatRegNo!,
            DocumentCount = mine.Count + back.Count, TaxableAmount = mine.Sum(i => i.TotalTaxableAmount), TaxAmount = mine.Sum(i => i.TotalTaxAmount),
            ReturnTaxableAmount = back.Sum(c => c.TotalTaxableAmount), ReturnTaxAmount = back.Sum(c => c.TotalTaxAmount),
        };
        (row.NetTaxableAmount, row.NetTaxAmount) = (row.TaxableAmount - row.ReturnTaxableAmount, row.TaxAmount - row.ReturnTaxAmount);
        return row;
    }

    private TaxDetailRow TaxDetail(InvoiceMaster invoice, int taxId, decimal taxable, decimal tax) => new()
    {
        RefType = "Invoice", RefTrId = invoice.Id, VchDateTime = invoice.VchDateTime, DocumentNo = invoice.FullVchNo, RefNumber = invoice.RefNumber,
        PartyId = invoice.CustomerId, PartyName = invoice.CustomerName, PartyVatNo = invoice.CustomerTaxNumber, BranchName = invoice.BranchName,
        TaxId = taxId, TaxName = Tax(taxId)?.Name ?? "No Tax", Category = Category(taxId), TaxRate = Tax(taxId)?.Rate ?? 0,
        CurrencyCode = invoice.CurrencyCode, ExchangeRate = invoice.ExchangeRate, TaxableAmount = taxable, TaxAmount = tax, TotalAmount = taxable + tax,
    };
}
