/*
 * Builds a fixed set of starter roles, each a map from activity to right level. Of gives one level
 * to a group of activities, and Merge folds several such maps into one, keeping the greater level
 * when an activity appears in more than one. The activity groups are arrays shared between
 * templates, so editing one group changes every template built from it. Find looks a template up
 * by its key; the admin role is not in the list.
 */
using System.Linq;

namespace ObsaLia.Models.CompanyModels;

/// <summary>
/// The starter roles offered when creating a user, each mapped to the rights it would get.
/// </summary>
public static class RoleTemplates
{
    /// <summary>The administrator holds every activity, whatever is added after these templates were made.</summary>
    public const string AdminKey = "admin";

    /// <summary>
    /// Returns a new dictionary that gives each listed activity the same level; with no activities
    /// it is empty. ToDictionary throws ArgumentException if one call lists the same activity
    /// twice, and that would stop the static initialiser, so duplicates belong in separate calls
    /// joined by Merge.
    /// </summary>
    private static Dictionary<AppActivity, RoleRightLevel> Of(RoleRightLevel level, params AppActivity[] activities) =>
        activities.ToDictionary(a => a, _ => level);

    /// <summary>
    /// Combines the maps in argument order, but the order does not affect the result, because a
    /// later level replaces an earlier one only when it compares greater.
    /// </summary>
    private static Dictionary<AppActivity, RoleRightLevel> Merge(params Dictionary<AppActivity, RoleRightLevel>[] parts)
    {
        // A fresh map, so the dictionaries passed in are never changed and each template owns its
        // own Rights.
        var merged = new Dictionary<AppActivity, RoleRightLevel>();
        // For each activity already present, the comparison uses the underlying values of
        // RoleRightLevel. For example, if one part gives Invoice one level and a later part gives
        // it a level with a greater value, the greater one is kept; an equal or lesser one is
        // ignored.
        foreach (var part in parts)
            foreach (var (activity, level) in part)
                if (!merged.TryGetValue(activity, out var current) || level > current)
                    merged[activity] = level;
        // With no parts, or only empty ones, the result is an empty map.
        return merged;
    }

    /// <summary>
    /// Shared by the accountant template at Full and the viewer template at View; sales, purchasing
    /// and storekeeper pick single entries from this list instead.
    /// </summary>
    private static readonly AppActivity[] Masters =
        [AppActivity.Customer, AppActivity.Vendor, AppActivity.Item, AppActivity.ItemCategory,
         AppActivity.Unit, AppActivity.PriceList, AppActivity.ClientGroup, AppActivity.Project, AppActivity.Employee];

    /// Every sales document.
    private static readonly AppActivity[] Sales =
        [AppActivity.Estimate, AppActivity.SalesOrder, AppActivity.PreDelivery, AppActivity.DeliveryNote,
         AppActivity.Invoice, AppActivity.PostDelivery, AppActivity.InvoicePmt,
         AppActivity.SalesReturn, AppActivity.CustomerCreditRefund, AppActivity.PDCReceipt];

    /// <summary>
    /// Used at Entry by purchasing, at Full by the accountant and at View by the viewer.
    /// </summary>
    private static readonly AppActivity[] Purchases =
        [AppActivity.PurchaseOrder, AppActivity.GoodsReceipt, AppActivity.Bill, AppActivity.BillPmt,
         AppActivity.PurchaseReturn, AppActivity.VendorCreditRefund, AppActivity.LandedCost, AppActivity.PDCPayment];

    /// <summary>
    /// Warehouse is in this group, so the storekeeper gets Entry on it, while the sales and
    /// purchasing templates grant it separately at View.
    /// </summary>
    private static readonly AppActivity[] Stock =
        [AppActivity.StockRequest, AppActivity.StockUsage, AppActivity.StockTransfer, AppActivity.StockAdjust, AppActivity.BuildAssembly,
         AppActivity.AssemblyRequest, AppActivity.BOM, AppActivity.PackingRecord, AppActivity.Dispatch, AppActivity.StockAccept,
         AppActivity.Warehouse];

    /// Banking and accounts, the opening balances, the memorised entries and the chart of accounts.
    private static readonly AppActivity[] Banking =
        [AppActivity.JournalVoucher, AppActivity.Expense, AppActivity.TransferFund, AppActivity.Deposit,
         AppActivity.Reconcile, AppActivity.Account, AppActivity.CustomerOpeningBalance, AppActivity.VendorOpeningBalance,
         AppActivity.MemorizedTransaction];

    /// The cashier screens.
    private static readonly AppActivity[] Pos =
        [AppActivity.PosSell, AppActivity.PosSettle, AppActivity.PosShift, AppActivity.PosDiscount, AppActivity.PosTableActions];

    /// <summary>
    /// Static fields are initialised in textual order, so the group arrays above must stay declared
    /// before this list; moved after it, they would still be null when Of runs, and ToDictionary
    /// would throw.
    /// </summary>
    public static readonly List<RoleTemplate> All =
    [
        new()
        {
            // Stock is only at View here, while sales, purchases, banking and the master lists are
            // at Full; payroll setup and attendance are at View.
            Key = "accountant", Name = "Accountant",
            Description = "All sales, purchase and banking documents, the chart of accounts, opening balances, fixed assets and reports. No settings or users.",
            Rights = Merge(Of(RoleRightLevel.Full, Banking), Of(RoleRightLevel.Full, Sales),
                Of(RoleRightLevel.Full, Purchases), Of(RoleRightLevel.Full, Masters), Of(RoleRightLevel.View, Stock),
                Of(RoleRightLevel.Full, AppActivity.AssetCategory, AppActivity.FixedAsset, AppActivity.AssetDepreciation, AppActivity.AssetReports, AppActivity.PrepaidExpense),
                Of(RoleRightLevel.Full, AppActivity.Payroll, AppActivity.SalaryPayment, AppActivity.PayrollReports),
                Of(RoleRightLevel.View, AppActivity.Attendance, AppActivity.PayrollSetup),
                Of(RoleRightLevel.View, AppActivity.BusinessAnalysis, AppActivity.Tax, AppActivity.PaymentMode, AppActivity.PaymentTerm,
                    AppActivity.Branch, AppActivity.ReceiptsReport, AppActivity.PaymentsReport)),
        },
        new()
        {
            Key = "sales", Name = "Sales",
            Description = "Quotations, sales orders, delivery notes, invoices and customer payments; adds customers. Sees items and stock.",
            Rights = Merge(Of(RoleRightLevel.Entry, Sales),
                Of(RoleRightLevel.Entry, AppActivity.Customer),
                Of(RoleRightLevel.View, AppActivity.Item, AppActivity.ItemCategory, AppActivity.PriceList, AppActivity.Unit, AppActivity.Project, AppActivity.Employee),
                Of(RoleRightLevel.View, AppActivity.Tax, AppActivity.PaymentMode, AppActivity.PaymentTerm, AppActivity.Warehouse, AppActivity.Branch)),
        },
        new()
        {
            Key = "purchasing", Name = "Purchasing",
            Description = "Purchase orders, goods receipts, bills and vendor payments; adds vendors and items.",
            Rights = Merge(Of(RoleRightLevel.Entry, Purchases),
                Of(RoleRightLevel.Entry, AppActivity.Vendor, AppActivity.Item, AppActivity.ItemCategory),
                Of(RoleRightLevel.View, AppActivity.Unit, AppActivity.Project, AppActivity.Tax, AppActivity.PaymentMode, AppActivity.PaymentTerm, AppActivity.Warehouse, AppActivity.Branch, AppActivity.StockTransfer)),
        },
        new()
        {
            Key = "storekeeper", Name = "Storekeeper",
            Description = "Stock transfers, adjustments, usage, assembly, packing and dispatch; delivery notes and goods receipts. No prices or payments.",
            Rights = Merge(Of(RoleRightLevel.Entry, Stock), Of(RoleRightLevel.Entry, AppActivity.DeliveryNote, AppActivity.GoodsReceipt),
                Of(RoleRightLevel.View, AppActivity.Item, AppActivity.ItemCategory, AppActivity.Unit, AppActivity.Customer, AppActivity.Vendor, AppActivity.SalesOrder, AppActivity.PurchaseOrder, AppActivity.Branch)),
        },
        new()
        {
            Key = "cashier", Name = "Cashier",
            Description = "Point of sale (sell, settle, own shift), invoices and customer payments.",
            Rights = Merge(Of(RoleRightLevel.Entry, Pos),
                Of(RoleRightLevel.Entry, AppActivity.Invoice, AppActivity.InvoicePmt, AppActivity.Customer),
                Of(RoleRightLevel.View, AppActivity.Item, AppActivity.PriceList, AppActivity.Tax, AppActivity.PaymentMode, AppActivity.PaymentTerm)),
        },
        new()
        {
            Key = "viewer", Name = "Viewer",
            Description = "Sees and prints every document, list and report, but can't change anything.",
            Rights = Merge(Of(RoleRightLevel.View, Sales), Of(RoleRightLevel.View, Purchases),
                Of(RoleRightLevel.View, Stock), Of(RoleRightLevel.View, Banking), Of(RoleRightLevel.View, Masters),
                Of(RoleRightLevel.View, AppActivity.BusinessAnalysis, AppActivity.AssetReports, AppActivity.FixedAsset,
                    AppActivity.PrepaidExpense, AppActivity.PayrollReports, AppActivity.ReceiptsReport, AppActivity.PaymentsReport)),
        },
    ];

    /// <summary>
    /// Ordinal, case-sensitive match on Key; returns null for any key not in All, including
    /// AdminKey and null.
    /// </summary>
    public static RoleTemplate? Find(string key) => All.FirstOrDefault(t => t.Key == key);
}
