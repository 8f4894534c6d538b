namespace ObsaLia.Models.NonDBModels
{
    /// <summary>
    /// Adds bill-of-materials, cost and stock details to the list row it extends.
    /// </summary>
    public class PackingDetailView : PackingListRow
    {
        public int PackageBOMId { get; set; }
        /// <summary>
        /// The output of one bill of materials run, in BomOutputUnitCode.
        /// </summary>
        public decimal BomOutputQty { get; set; }
        public string? BomOutputUnitCode { get; set; }
        public string? ManBatchNumber { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string? Note { get; set; }
        public string? CreatedByName { get; set; }
        public string? ModifiedByName { get; set; }
        public DateTime? UpdatedAt { get; set; }

        /// <summary>قیمت تمام شده تولیدی هر واحد تولید شده</summary>
        public decimal ProductionUnitCost { get; set; }
        /// <summary>هزینه مواد بسته‌بندی</summary>
        public decimal PackagingCost { get; set; }
        /// <summary>هزینه تمام شده هر واحد کالای بسته‌بندی شده</summary>
        public decimal PackedUnitCost { get; set; }
        /// <summary>ارزش کل این بسته‌بندی</summary>
        public decimal PackedValue { get; set; }

        /// <summary>
        /// Lists the packaging materials consumed by this record.
        /// </summary>
        public List<PackingMaterialRow> Materials { get; set; } = [];
        /// <summary>
        /// Lists the stock movements this packing posted, both the issues and the receipts.
        /// </summary>
        public List<PackingStockRow> StockRows { get; set; } = [];
    }
}
