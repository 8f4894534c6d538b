/*
 * Vendor statement as of StatementDate with open items, aging, the outstanding total and available
 * credit; OpenItems and Aging start non-null.
 */
using System;
using System.Collections.Generic;

namespace ObsaLia.Models.NonDBModels;

public class VendorStatementResult
{
    public string VendorName { get; set; }
    public string VendorCode { get; set; }
    public DateTime StatementDate { get; set; }
    public decimal AvailableCredit { get; set; }
    public decimal TotalOutstanding { get; set; }
    public List<StatementOpenItem> OpenItems { get; set; } = new();
    public AgingBucket Aging { get; set; } = new();
}
