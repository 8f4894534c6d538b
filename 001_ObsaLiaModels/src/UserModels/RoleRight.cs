namespace ObsaLia.Models.UserModels
{
    /// <summary>
    /// Activities / screens a user (via role) can access.
    /// Each value is a bit in Activities.ActivityFlags.
    /// IMPORTANT: never edit or reuse existing bit values — only append new ones
    /// at the end of their section, because the numbers are stored in the database.
    /// </summary>
    public enum AppActivity : long
    {
        // Core
        None                    = 0,
        /// <summary>
        /// Each member is a single bit, so a set of activities can be OR-ed into one long value.
        /// </summary>
        Dashboard               = 1L << 0,
        Periods                 = 1L << 1,
        Branches                = 1L << 2,
        Attachments             = 1L << 3,

        // Financial
        FinancialDashboard      = 1L << 4,
        /// <summary>
        /// The shifts use 1L so they are done in 64-bit arithmetic; bits 31 and up would overflow
        /// an int shift.
        /// </summary>
        FinancialReports        = 1L << 5,
        ChartOfAccounts         = 1L << 6,
        OpeningBalances         = 1L << 7,
        Expense                 = 1L << 8,
        JournalVoucher          = 1L << 9,
        Projects                = 1L << 10,
        BankReconciliation      = 1L << 11,
        Currency                = 1L << 12,
        FixedAssets             = 1L << 13,

        // Sales
        SalesDashboard          = 1L << 14,
        SalesReports            = 1L << 15,
        ItemMaster              = 1L << 16,
        BankDeposit             = 1L << 17,
        Receipt                 = 1L << 18,
        Quotation               = 1L << 19,
        SalesOrder              = 1L << 20,
        Invoice                 = 1L << 21,
        CreditNote              = 1L << 22,
        POS                     = 1L << 23,
        Customer                = 1L << 24,
        SalesToCategory         = 1L << 25,
        SalesProgram            = 1L << 26,
        SalesPerson             = 1L << 27,
        PriceList               = 1L << 28,
        AgedAccountBalance      = 1L << 29,
        PostDatedCheque         = 1L << 30,
        /// <summary>
        /// Bit 31 is already the int sign bit, which is why the enum is backed by long.
        /// </summary>
        MemorizedTransactions   = 1L << 31,   // first bit past Int32 — hence long

        // Sales reports (sub-rights of Sales Reports)
        CustomerDirectory       = 1L << 32,
        CustomerSalesReport     = 1L << 33,
        SalesReport             = 1L << 34,
        CustomerBalance         = 1L << 35,
        SalesBalances           = 1L << 36,

        // Collections
        CollectionDashboard     = 1L << 37,
        CollectionReports       = 1L << 38,

        // Purchase
        PurchaseDashboard       = 1L << 39,
        PurchaseReports         = 1L << 40,
        Vendor                  = 1L << 41,
        PurchaseToCategory      = 1L << 42,
        PurchaseQuotation       = 1L << 43,
        PurchaseOrder           = 1L << 44,
        Bill                    = 1L << 45,
        DebitNote               = 1L << 46,
        VendorPayment           = 1L << 47,
        Shipment                = 1L << 48,
        VendorOpeningBalance    = 1L << 49,

        // Inventory
        InventoryDashboard      = 1L << 50,
        InventoryReport         = 1L << 51,
        OpeningStock            = 1L << 52,
        StockTransfer           = 1L << 53,
        StockAdjustment         = 1L << 54,
        VendorReturn            = 1L << 55,
        ConsignmentOut          = 1L << 57,
        ConsignmentIn           = 1L << 58,
        Warehouse               = 1L << 59,

        // Credit Analytics
        CreditAnalytics         = 1L << 60,

        // Van Sales
        VanSalesDashboard               = 1L << 61,
        VanSalesReport                  = 1L << 63,
        VanSalesDriverPage              = 1L << 64,
        VanSalesManagement              = 1L << 65,
        VanSalesInvoice                 = 1L << 66,
        VanSalesAgedBalances            = 1L << 67,

        // Dependent-right rule: assigning any Van Sales activity implicitly grants
        // View of every sales master/transaction screen, so all the functional
        // rights on every module render AllowedRightsList correctly.
        VanSalesDependency              = 1L << 68,

        // Settings
        Settings                        = 1L << 69,

        // End of day — relocated from sales reports so the rights list does not
        // appear twice (once as the button, once as a stub answer).
        EndOfDay                        = 1L << 70,

        // Branch administrators
        SetManager                      = 1L << 71
    }

    /// <summary>
    /// One row per role and activity. Each flag grants one action on that screen.
    /// </summary>
    public class RoleRight
    {
        public int        RoleId            { get; set; }
        public AppActivity Activity         { get; set; }

        public bool ViewRight               { get; set; }
        public bool CreateRight             { get; set; }
        /// <summary>
        /// Allows edits only within a day of creation, unlike the unrestricted ModifyRight.
        /// </summary>
        public bool ModifyOneDayRight       { get; set; }
        public bool ModifyRight             { get; set; }
        public bool CancelRight             { get; set; }
        public bool DeleteRight             { get; set; }
        public bool PrintRight              { get; set; }
    }

    /// <summary>
    /// Batch members update for a role (roles-permission-website.md §3.6).
    /// <see cref="MoveToRoleId"/> re-points EVERY member of the source role in
    /// one action — no server-side member cap — and runs before the list
    /// deltas. Foreign ids are skipped, not failed, so a stale page list never
    /// rejects the edit.
    /// </summary>
    public class RoleMembersRequest
    {
        public List<int> AttachUserIds { get; set; } = new();
        public List<int> DetachUserIds { get; set; } = new();
        /// <summary>
        /// It is applied before the attach and detach lists, so those lists act on the membership
        /// that results from the move.
        /// </summary>
        public int?      MoveToRoleId  { get; set; }
    }
}
