/*
 * Holds a payment term with a name, description and day count, plus EOM, EOM_PLUS_EOM and
 * EOM_PLUS_DAYS values stored as given.
 */
namespace ObsaLia.Models.MasterModels
{
    public class PaymentTerm
    {
        public int ID { get; set; }
        public required string NAME { get; set; }
        public string DESCR { get; set; }
        public int DAYS { get; set; }
        public char EOM { get; set; }
        public char EOM_PLUS_EOM { get; set; }
        public int EOM_PLUS_DAYS { get; set; }
    }
}
