/*
 * Holds sales history rows split into same-customer and other-customer lists.
 */
namespace ObsaLia.Models.NonDBModels
{
    public class ItemSalesHistory
    {
        public List<ItemSalesHistoryRow> SameCustomer { get; set; } = [];
        public List<ItemSalesHistoryRow> OtherCustomers { get; set; } = [];
    }
}
