/*
 * Defines the inputs and outputs of the sales analysis. AnalysisRequest carries the date range,
 * the comparison mode, an optional branch filter, the grouping dimensions, the chosen measure and
 * a row limit. AnalysisFigures holds raw sums and derives net sales, gross profit, margin and
 * average invoice from them, and its Value method returns whichever figure the request's Measure
 * names. AnalysisPeriodInfo, AnalysisTrendPoint and AnalysisReasonRow only carry labelled values.
 */
using System;
using System.Collections.Generic;
using ObsaLia.Models.MasterModels;

namespace ObsaLia.Models.ReportModels
{
    /// <summary>
    /// Parameters for the sales analysis. <see cref="Dimension"/> is the "group by";
    /// <see cref="ColumnDimension"/> optionally pivots the result across a second dimension.
    /// </summary>
    public class AnalysisRequest
    {
        /// <summary>
        /// The default range runs from the first of the current month to today, read when the
        /// object is built; an object created on the 17th covers the 1st to the 17th.
        /// </summary>
        public DateTime FromDate { get; set; } = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        public DateTime ToDate { get; set; } = DateTime.Today;
        public AnalysisCompareMode CompareMode { get; set; } = AnalysisCompareMode.PreviousPeriod;
        public List<int>? BranchIds { get; set; }
        public AnalysisDimension Dimension { get; set; } = AnalysisDimension.Branch;
        public AnalysisDimension? ColumnDimension { get; set; }
        public AnalysisMeasure Measure { get; set; } = AnalysisMeasure.NetSales;
        public int Top { get; set; } = 50;
        public bool IncludeTax { get; set; }
    }

    public class AnalysisFigures
    {
        public decimal GrossSales { get; set; }
        public decimal Returns { get; set; }
        /// <summary>
        /// NetSales is never stored, so it changes only when GrossSales or Returns is set.
        /// </summary>
        public decimal NetSales => GrossSales - Returns;

        public decimal Cost { get; set; }
        public decimal GrossProfit => NetSales - Cost;
        /// <summary>
        /// When NetSales is zero, margin returns 0 instead of dividing by zero. For example, gross
        /// 1000, returns 200 and cost 500 give net 800, profit 300 and a margin of 37.50.
        /// </summary>
        public decimal MarginPercent => NetSales == 0 ? 0 : Math.Round((GrossProfit / NetSales) * 100m, 2);

        public decimal Quantity { get; set; }
        public int Invoices { get; set; }
        public int Customers { get; set; }
        /// <summary>Average per-invoice sales value over the invoices in the result.</summary>
        public decimal AverageInvoice => Invoices == 0 ? 0 : Math.Round(GrossSales / Invoices, 2);

        public decimal Cancelled { get; set; }
        public int CancelledInvoices { get; set; }

        /// <summary>
        /// Any measure without its own arm, NetSales included, falls through to NetSales. The
        /// Invoices and Customers counts are widened to decimal. CancelledInvoices has no arm, so
        /// this method cannot return it.
        /// </summary>
        public decimal Value(AnalysisMeasure measure) => measure switch
        {
            AnalysisMeasure.GrossSales => GrossSales,
            AnalysisMeasure.Returns => Returns,
            AnalysisMeasure.GrossProfit => GrossProfit,
            AnalysisMeasure.MarginPercent => MarginPercent,
            AnalysisMeasure.Quantity => Quantity,
            AnalysisMeasure.Invoices => Invoices,
            AnalysisMeasure.Customers => Customers,
            AnalysisMeasure.AverageInvoice => AverageInvoice,
            AnalysisMeasure.Cancelled => Cancelled,
            _ => NetSales,
        };
    }

    public class AnalysisPeriodInfo
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string Label { get; set; } = "";
    }

    public class AnalysisTrendPoint
    {
        public string Label { get; set; } = "";
        public decimal NetSales { get; set; }
        public decimal GrossProfit { get; set; }
        public string? CompareLabel { get; set; }
        public decimal CompareNetSales { get; set; }
        public decimal CompareGrossProfit { get; set; }
    }

    public class AnalysisReasonRow
    {
        public string Reason { get; set; } = "";
        public int Count { get; set; }
        public decimal Value { get; set; }
    }
}
