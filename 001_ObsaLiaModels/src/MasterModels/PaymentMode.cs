/*
 * Defines a payment mode with a default ledger account id, a cash flag that starts false and an
 * int Active flag.
 */
namespace ObsaLia.Models.MasterModels
{
    public class PaymentMode
    {
        public int Id { get; set; }
        public required string ModeName { get; set; }
        public int DefAccId { get; set; }
        public bool IsCash { get; set; } = false;
        public int Active { get; set; }
    }
}
