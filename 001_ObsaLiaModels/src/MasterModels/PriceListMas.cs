/*
 * Describes a price list header with name, active flag, note and a DifferenceAsDiscount switch.
 * Its lines sit in priceListDtls, which starts null.
 */
using System.Collections.Generic;

namespace ObsaLia.Models.MasterModels
{
    public class PriceListMas
    {
        public int Id { get; set; }
        public required string PriceListName { get; set; }
        public bool DifferenceAsDiscount { get; set; }
        public bool IsActive { get; set; }
        public string Note { get; set; }
        public List<PriceListDtl> priceListDtls { get; set; }
    }
}
