/*
 * Records one currency enabled for a tenant, with its exchange rate, a base-currency flag and
 * timestamps, plus code, name and symbol fields for display.
 */
using System;

namespace ObsaLia.Models.MasterModels
{
    public class TenantCurrency
    {
        public int Id { get; set; }
        public int CurrencyId { get; set; }
        public decimal ExchangeRate { get; set; }
        public bool IsBaseCurrency { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public string CurrencyCode { get; set; }
        public string CurrencyName { get; set; }
        public string CurrencySymbol { get; set; }
    }
}
