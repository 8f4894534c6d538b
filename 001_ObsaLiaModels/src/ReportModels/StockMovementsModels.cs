namespace ObsaLia.Models.ReportModels;

/// <summary>
/// Describes one column for Print/Export.
/// </summary>
public class ReportExportColumn
{
    /// <summary>Column header text.</summary>
    public string Header { get; set; } = "";

    /// <summary>Tells the export which kind of value the column holds.</summary>
    public ReportColumnKind Kind { get; set; } = ReportColumnKind.Text;
}

/// <summary>
/// One stock-impacting event (invoice, purchase, stock transfer, production, etc.). Backs Stock Movements
/// and Generic Qty Register.
/// </summary>
public class StockLedgerReportRow
{
    /// <summary>
    /// A long, unlike the other ids, so do not narrow it to int.
    /// </summary>
    public long Id { get; set; }
    public int ItemId { get; set; }
    public string? ItemCode { get; set; }
    public string ItemName { get; set; }
    public int WarehouseId { get; set; }
    public string WarehouseName { get; set; }

    /// <summary>Base UoM code.</summary>
    public string? UnitCode { get; set; }

    public decimal Pack { get; set; }

    /// <summary>Quantity expressed in the originating document's unit.</summary>
    public decimal Qty { get; set; }

    public decimal BaseQty { get; set; }
    /// <summary>
    /// Flow gives the direction, so a quantity is read together with its flow.
    /// </summary>
    public StockFlow Flow { get; set; }

    public string? BatchNumber { get; set; }
    public string? ManBatchNumber { get; set; }
    public DateTime? ExpiryDate { get; set; }

    /// <summary>
    /// Null when the event carries no cost, which is not the same as a zero cost.
    /// </summary>
    public decimal? UnitCost { get; set; }

    public DateTime TranDate { get; set; }
    public int RefTrId { get; set; }

    /// <summary>Source-document type for drill-down.</summary>
    public string RefType { get; set; } = "";

    /// <summary>
    /// Built from RefType and RefTrId, e.g. "Invoice #42"; an empty RefType gives just " #42".
    /// </summary>
    public string ReferenceLabel => $"{RefType} #{RefTrId}";
}
