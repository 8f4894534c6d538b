/*
 * Describes monthly payroll. A PayrollRun holds one PayrollEmployee per person, and each
 * PayrollEmployee holds its PayrollLine rows. SalaryPayment batches pay against PayrollEmployee
 * ids. PayrollSetting, SocialInsuranceRate and PublicHoliday hold configuration. The request and
 * filter classes carry input for creating, editing, cancelling, reporting and WPS file output.
 * PayrollFile, PayrollRegisterRow and PayslipDocument carry results. Month labels come from
 * PayrollNames.MonthName in the invariant culture.
 */
namespace ObsaLia.Models.HrModels
{
    /// <summary>One percentage per scheme, an employee rate and an employer rate. Rates change over time.</summary>
    public class SocialInsuranceRate
    {
        public int Id { get; set; }
        public SocialInsuranceScheme Scheme { get; set; }
        /// <summary>
        /// Several rows can share a Scheme, and EffectiveFrom tells them apart.
        /// </summary>
        public DateTime EffectiveFrom { get; set; }
        public decimal EmployeeRate { get; set; }
        public decimal EmployerRate { get; set; }

        public string Part { get; set; } = "";

        /// <summary>Optional ceiling on the insurable wage. Null leaves the scheme uncapped.</summary>
        public decimal? WageCap { get; set; }

        public decimal? AppliesBelowWage { get; set; }
    }

    /// <summary>
    /// Payroll configuration: the working hours, the day basis, the overtime rates and the GL accounts.
    /// </summary>
    public class PayrollSetting
    {
        public int DayBasis { get; set; } = 1;

        /// <summary>
        /// The defaults span nine hours, from 08:00 to 17:00, with a 60-minute break held beside
        /// them.
        /// </summary>
        public TimeSpan WorkStart { get; set; } = new TimeSpan(8, 0, 0);
        public TimeSpan WorkEnd { get; set; } = new TimeSpan(17, 0, 0);
        public int BreakMinutes { get; set; } = 60;

        /// <summary>Minutes after WorkStart still counted as on time.</summary>
        public int LateGraceMinutes { get; set; } = 15;

        /// <summary>Comma separated DayOfWeek numbers.</summary>
        public string WeekendDays { get; set; } = "5,6";

        /// <summary>
        /// Both rates default to 1.5, so normal and rest-day overtime are equal unless one of them
        /// is changed.
        /// </summary>
        public decimal OvertimeRate { get; set; } = 1.5m;
        public decimal OvertimeRateRestDay { get; set; } = 1.5m;

        /// <summary>
        /// Each account id is nullable and has a display name beside it; a null id means no account
        /// is configured.
        /// </summary>
        public int? AccIdSalariesPayable { get; set; }
        public string? AccSalariesPayableName { get; set; }

        public int? AccIdSocialInsurancePayable { get; set; }
        public string? AccSocialInsurancePayableName { get; set; }

        public int? AccIdSocialInsuranceExpense { get; set; }
        public string? AccSocialInsuranceExpenseName { get; set; }

        /// <summary>
        /// PayrollRun carries flags with the same names, and nothing in these classes keeps the two
        /// in step.
        /// </summary>
        public bool OvertimeFromAttendance { get; set; }
        public bool AbsenceFromAttendance { get; set; }

        public string? EmployerMolId { get; set; }

        public string? EmployerBankRoutingCode { get; set; }

        public string? GosiEstablishmentNo { get; set; }

        /// <summary>DayOfWeek numbers, parsed.</summary>
        public List<DayOfWeek> Weekend =>
            (WeekendDays ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(d => int.TryParse(d, out int n) && n >= 0 && n <= 6 ? (DayOfWeek?)n : null)
                .OfType<DayOfWeek>().Distinct().ToList();
    }

    public class PublicHoliday
    {
        public int Id { get; set; }
        /// <summary>
        /// Defaults to today's date at midnight, taken when the object is built.
        /// </summary>
        public DateTime HolidayDate { get; set; } = DateTime.Today;
        public string Name { get; set; } = "";
        public string? RegionalName { get; set; }
    }

    public static class PayrollNames
    {
        /// <summary>
        /// Only Approved, Posted and Cancelled get their own names; Draft and any other value fall
        /// through to "Draft".
        /// </summary>
        public static string StatusName(PayrollRunStatus status) => status switch
        {
            PayrollRunStatus.Approved => "Approved",
            PayrollRunStatus.Posted => "Posted",
            PayrollRunStatus.Cancelled => "Cancelled",
            _ => "Draft",
        };

        /// <summary>
        /// The invariant culture keeps the month names in English whatever the thread's culture is,
        /// so month 3 gives "March" followed by the year. A month outside 1 to 12 makes the
        /// DateTime constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public static string MonthName(int year, int month) =>
            new DateTime(year, month, 1).ToString("MMMM yyyy", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>A payroll run for one month. VchType 51.</summary>
    public class PayrollRun
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; } = 51;
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public int PeriodYear { get; set; }
        public int PeriodMonth { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
        public int BranchId { get; set; }
        public DateTime PostingDate { get; set; }

        /// <summary>
        /// A new run starts as Draft.
        /// </summary>
        public PayrollRunStatus Status { get; set; } = PayrollRunStatus.Draft;

        /// <summary>
        /// The totals are stored values, not sums over Employees, so they can drift from the list
        /// if one side changes without the other.
        /// </summary>
        public decimal TotalEarnings { get; set; }
        public decimal TotalDeductions { get; set; }
        public decimal TotalEmployeeContribution { get; set; }
        public decimal TotalEmployerContribution { get; set; }
        public decimal TotalNet { get; set; }
        public decimal TotalPaid { get; set; }

        public string? Note { get; set; }
        public string? CancelReason { get; set; }
        public int? ApprovedBy { get; set; }
        public DateTime? ApprovedAt { get; set; }
        public int UserIdAdd { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// BranchName and EmployeeCount are plain settable values, not derived from BranchId or
        /// Employees.
        /// </summary>
        public string? BranchName { get; set; }
        public int EmployeeCount { get; set; }
        public bool AbsenceFromAttendance { get; set; }
        public bool OvertimeFromAttendance { get; set; }
        /// <summary>
        /// An unset run with PeriodYear 0 gets an empty label instead of throwing; once the year is
        /// set, PeriodMonth must be 1 to 12.
        /// </summary>
        public string PeriodName => PeriodYear > 0 ? PayrollNames.MonthName(PeriodYear, PeriodMonth) : "";

        public List<PayrollEmployee> Employees { get; set; } = new();
        public List<SalaryPayment> Payments { get; set; } = new();
    }

    public class PayrollEmployee
    {
        public int Id { get; set; }
        public int RunId { get; set; }
        public int EmployeeId { get; set; }
        public string? EmployeeCode { get; set; }
        public string EmployeeName { get; set; } = "";
        public int? DepartmentId { get; set; }
        public string? DepartmentName { get; set; }
        public string? DesignationName { get; set; }
        public int? ProjectId { get; set; }

        /// <summary>
        /// Day counts are decimals, so they can hold fractional days.
        /// </summary>
        public decimal PeriodDays { get; set; }
        public decimal PaidDays { get; set; }
        public decimal UnpaidDays { get; set; }
        public decimal OvertimeHours { get; set; }
        public decimal RestDayOvertimeHours { get; set; }

        public decimal Earnings { get; set; }
        public decimal Deductions { get; set; }
        public decimal EmployeeContribution { get; set; }
        public decimal EmployerContribution { get; set; }
        public decimal Net { get; set; }
        public decimal Paid { get; set; }
        /// <summary>
        /// Recomputed on every read. For example, a Net of 5000 with 3000 Paid gives a Balance of
        /// 2000, and an overpayment gives a negative value.
        /// </summary>
        public decimal Balance => Net - Paid;

        public SalaryPaymentMethod PaymentMethod { get; set; }
        public string? Iban { get; set; }
        public string? BankRoutingCode { get; set; }

        public string? Note { get; set; }
        public bool HasAttendanceCode { get; set; }

        public List<PayrollLine> Lines { get; set; } = new();
    }

    public class PayrollLine
    {
        public int Id { get; set; }
        public int PayrollEmployeeId { get; set; }
        public PayrollLineType LineType { get; set; }
        public string Description { get; set; } = "";
        public string? RegionalName { get; set; }
        public int? ComponentId { get; set; }
        public decimal? Quantity { get; set; }
        public decimal Amount { get; set; }
        public int? AccId { get; set; }
    }

    public class NewPayrollRunRequest
    {
        /// <summary>
        /// Both defaults read DateTime.Today when the object is built, so a new request points at
        /// the current month.
        /// </summary>
        public int PeriodYear { get; set; } = DateTime.Today.Year;
        public int PeriodMonth { get; set; } = DateTime.Today.Month;
        public int BranchId { get; set; }
        public DateTime? PostingDate { get; set; }
        public string? Note { get; set; }
    }

    public class PayrollEmployeeUpdate
    {
        /// <summary>
        /// Carries the editable day and hour fields of a PayrollEmployee, plus entered amounts
        /// keyed by ComponentId; Entered starts as an empty list.
        /// </summary>
        public decimal UnpaidDays { get; set; }
        public decimal OvertimeHours { get; set; }
        public decimal RestDayOvertimeHours { get; set; }
        public string? Note { get; set; }
        public List<PayrollEnteredLine> Entered { get; set; } = new();
    }

    public class PayrollEnteredLine
    {
        public int ComponentId { get; set; }
        public decimal Amount { get; set; }
        public string? Description { get; set; }
    }

    public class PayrollRunFilter
    {
        public int? Year { get; set; }
        public int? BranchId { get; set; }
    }

    public class PayrollCancelRequest
    {
        public string Reason { get; set; } = "";
    }

    /// <summary>A batch of salary payments against a payroll run. VchType 52.</summary>
    public class SalaryPayment
    {
        public int Id { get; set; }
        public int VchTypeId { get; set; } = 52;
        public int VchNo { get; set; }
        public string FullVchNo { get; set; } = "";
        public int RunId { get; set; }
        /// <summary>
        /// A new payment defaults to today's date and to Posted status, unlike PayrollRun, which
        /// starts as Draft.
        /// </summary>
        public DateTime PaymentDate { get; set; } = DateTime.Today;
        public int BranchId { get; set; }
        public int AccId { get; set; }

        /// <summary>
        /// Amount is stored separately from Lines and is not summed from them in this class.
        /// </summary>
        public decimal Amount { get; set; }
        public string? RefNumber { get; set; }
        public string? Note { get; set; }
        public string? CancelReason { get; set; }
        public SalaryPaymentStatus Status { get; set; } = SalaryPaymentStatus.Posted;
        public int UserIdAdd { get; set; }
        public DateTime CreatedAt { get; set; }

        public string? AccName { get; set; }
        public int EmployeeCount { get; set; }
        public List<SalaryPaymentLine> Lines { get; set; } = new();
    }

    public class SalaryPaymentLine
    {
        /// <summary>
        /// Each line points at a PayrollEmployee row by its Id, not at the employee's EmployeeId.
        /// </summary>
        public int PayrollEmployeeId { get; set; }
        public decimal Amount { get; set; }
    }

    public class WpsFileRequest
    {
        /// <summary>Which employees to include.</summary>
        public List<int>? PayrollEmployeeIds { get; set; }

        public bool ControlRecordFirst { get; set; }
    }

    /// <summary>A generated file, base64-encoded, with any warnings raised while building it.</summary>
    public class PayrollFile
    {
        public string FileName { get; set; } = "";
        /// <summary>
        /// The file bytes travel as base64 text, so the whole file can be carried in a string
        /// property.
        /// </summary>
        public string ContentBase64 { get; set; } = "";
        public List<string> Warnings { get; set; } = new();
    }

    public class PayrollReportFilter
    {
        /// <summary>
        /// The defaults cover January through the current month of the current year, read when the
        /// filter is built.
        /// </summary>
        public int FromYear { get; set; } = DateTime.Today.Year;
        public int FromMonth { get; set; } = 1;
        public int ToYear { get; set; } = DateTime.Today.Year;
        public int ToMonth { get; set; } = DateTime.Today.Month;
        public int? BranchId { get; set; }
    }

    public class PayrollRegisterRow
    {
        public int RunId { get; set; }
        public int PeriodYear { get; set; }
        public int PeriodMonth { get; set; }
        public string? BranchName { get; set; }
        public int EmployeeId { get; set; }
        public string? EmployeeCode { get; set; }
        public string EmployeeName { get; set; } = "";
        public string? IdNumber { get; set; }
        public string? SocialInsuranceNo { get; set; }
        public SocialInsuranceScheme SocialInsuranceScheme { get; set; }
        public decimal PaidDays { get; set; }
        public decimal UnpaidDays { get; set; }
        public decimal Earnings { get; set; }
        public decimal Deductions { get; set; }
        public decimal EmployeeContribution { get; set; }
        public decimal EmployerContribution { get; set; }
        public decimal Net { get; set; }
        public decimal Paid { get; set; }
        public decimal InsurableWage { get; set; }
        public string FullVchNo { get; set; } = "";
        /// <summary>
        /// Unlike PayrollRun.PeriodName, this has no guard, so PeriodMonth must be 1 to 12 whenever
        /// it is read.
        /// </summary>
        public string PeriodName => PayrollNames.MonthName(PeriodYear, PeriodMonth);
    }

    public class PayslipDocument
    {
        public string FullVchNo { get; set; } = "";
        public string PeriodName { get; set; } = "";
        /// <summary>
        /// The regional period name is set separately and is not derived from PeriodName.
        /// </summary>
        public string PeriodNameAr { get; set; } = "";
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
        public DateTime PayDate { get; set; }

        public string EmployeeName { get; set; } = "";
        public string? EmployeeRegionalName { get; set; }
        public string? EmployeeCode { get; set; }
        public string? DesignationName { get; set; }
        public string? DepartmentName { get; set; }
        public string? BranchName { get; set; }
        public string? NationalityName { get; set; }
        public string? IdNumber { get; set; }
        public DateTime? JoinDate { get; set; }

        public string PaymentMethodName { get; set; } = "";
        public string? BankName { get; set; }
        public string? Iban { get; set; }

        public decimal PeriodDays { get; set; }
        public decimal PaidDays { get; set; }
        public decimal UnpaidDays { get; set; }
        public decimal OvertimeHours { get; set; }

        public decimal TotalEarnings { get; set; }
        public decimal TotalDeductions { get; set; }
        public decimal NetPay { get; set; }
        public decimal EmployerContribution { get; set; }

        public string? CurrencyCode { get; set; }
        public string? Note { get; set; }

        public List<PayslipLine> Details { get; set; } = new();
    }

    public class PayslipLine
    {
        public string Description { get; set; } = "";
        public string? DescriptionAr { get; set; }

        /// <summary>
        /// Amounts are held as text, so they are formatted before they reach this class; both
        /// columns default to empty strings.
        /// </summary>
        public string EarningText { get; set; } = "";
        public string DeductionText { get; set; } = "";
    }
}
