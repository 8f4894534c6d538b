/*
 * Turns social insurance scheme, salary payment method and pay calculation type values into the
 * display labels shown on screens and lists; each method is a pure switch with a catch-all arm.
 */
namespace ObsaLia.Models.HrModels
{
    public static class HrNames
    {
        /// <summary>
        /// Any scheme value not named below, including any added later, shows as "None".
        /// </summary>
        public static string SchemeName(SocialInsuranceScheme scheme) => scheme switch
        {
            SocialInsuranceScheme.GosiSaudiLegacy => "GOSI – Saudi (before Jul 2024)",
            SocialInsuranceScheme.GosiSaudiNew => "GOSI – Saudi (from Jul 2024)",
            SocialInsuranceScheme.GosiNonSaudi => "GOSI – non-Saudi",
            SocialInsuranceScheme.GpssaNew => "GPSSA – Emirati (from Nov 2023)",
            SocialInsuranceScheme.GpssaLegacy => "GPSSA – Emirati (before Nov 2023)",
            SocialInsuranceScheme.GccNational => "GCC national",
            _ => "None",
        };

        /// <summary>
        /// Every method other than Cash and SalaryCard reads as "Bank transfer".
        /// </summary>
        public static string PaymentMethodName(SalaryPaymentMethod method) => method switch
        {
            SalaryPaymentMethod.Cash => "Cash",
            SalaryPaymentMethod.SalaryCard => "Salary card",
            _ => "Bank transfer",
        };

        /// <summary>
        /// Any type other than the two named below shows as "Fixed monthly amount".
        /// </summary>
        public static string CalcTypeName(PayCalcType type) => type switch
        {
            PayCalcType.PercentOfBasic => "% of basic",
            PayCalcType.EnteredEachRun => "Entered in each payroll",
            _ => "Fixed monthly amount",
        };
    }
}
