using System;
using System.Collections.Generic;

namespace ObsaLia.Models.HrModels
{
    // ================================================================
    // EMPLOYEE HR FILE
    // ----------------------------------------------------------------
    // The HR record for an employee — contract, payment, insurance,
    // identity.
    // ================================================================
    public class EmployeeHr
    {
        public int EmployeeId { get; set; }

        // -- Personal --
        public string? RegionalName { get; set; }
        public int? NationalityId { get; set; }
        public string? Gender { get; set; }                    // "Male" | "Female"
        public DateTime? DateOfBirth { get; set; }

        // -- Organisation --
        public int? BranchId { get; set; }
        public int? DepartmentId { get; set; }
        public int? DesignationId { get; set; }
        public int? ProjectId { get; set; }

        // -- Contract --
        public DateTime? JoinDate { get; set; }
        public HrContractType ContractType { get; set; } = HrContractType.Unlimited;
        /// <summary>
        /// Only meaningful when ContractType is fixed-term. The shown code does not enforce this.
        /// </summary>
        public DateTime? ContractEndDate { get; set; }         // fixed-term only
        public DateTime? ProbationEndDate { get; set; }

        // -- Identity / labour --
        public string? IdNumber { get; set; }                  // Iqama / National ID
        public DateTime? IdExpiryDate { get; set; }
        public string? PassportNo { get; set; }
        public DateTime? PassportExpiryDate { get; set; }
        public string? LabourCardNo { get; set; }
        public DateTime? LabourCardExpiryDate { get; set; }
        /// <summary>Whether the employee is included in payroll.</summary>
        public bool InPayroll { get; set; }

        // -- Payment --
        public SalaryPaymentMethod PaymentMethod { get; set; } = SalaryPaymentMethod.BankTransfer;
        public string? BankName { get; set; }
        public string? BankRoutingCode { get; set; }
        /// <summary>
        /// Stored as entered, with no format check in the model.
        /// </summary>
        public string? Iban { get; set; }

        // -- Insurance --
        public SocialInsuranceScheme SocialInsuranceScheme { get; set; }
        public string? SocialInsuranceNo { get; set; }

        // -- Attendance --
        /// <summary>The employee's code on the attendance devices.</summary>
        public string? AttendanceCode { get; set; }

        /// <summary>Expected shift — null on either end means the employee has
        /// no schedule.</summary>
        public TimeSpan? ShiftStart { get; set; }
        public TimeSpan? ShiftEnd { get; set; }

        // -- Leaving --
        public DateTime? LeftDate { get; set; }
        public string? LeftReason { get; set; }
    }

    /// <summary>One salary component's value for one employee, as it stands
    /// from a given date.</summary>
    public class EmployeePayLine
    {
        public int ComponentId { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// A figure applies from this date until a later line for the same component replaces it.
        /// Older figures are moved into PayHistory.
        /// </summary>
        public DateTime EffectiveFrom { get; set; }

        // Display — filled from the component master when read.
        public string? ComponentName { get; set; }
        public PayComponentKind Kind { get; set; }
    }

    /// <summary>Everything the employee file needs to load and save as one
    /// unit — the employee's own columns plus the HR record proper, plus
    /// every salary component's figure.</summary>
    public class EmployeeHrFile
    {
        public int EmployeeId { get; set; }
        public string Name { get; set; } = "";
        public string? Code { get; set; }
        public EmployeeType EmployeeType { get; set; } = EmployeeType.Normal;
        public bool IsActive { get; set; } = true;
        public string? Email { get; set; }
        public string? PhoneNo { get; set; }
        public string? Note { get; set; }
        public EmployeeHr Hr { get; set; } = new();

        /// <summary>When a salary change takes effect. Defaults to today.</summary>
        public DateTime PayEffectiveFrom { get; set; } = DateTime.Today;
        /// <summary>The figures in force on the employee's pay — one line per
        /// component.</summary>
        public List<EmployeePayLine> Pay { get; set; } = new();
        /// <summary>Superseded figures.</summary>
        public List<EmployeePayLine> PayHistory { get; set; } = new();
    }

    /// <summary>A row for the HR employee list.</summary>
    public class HrEmployeeListItem
    {
        public int EmployeeId { get; set; }
        public string? Code { get; set; }
        public string Name { get; set; } = "";
        public string? RegionalName { get; set; }
        public bool IsActive { get; set; }
        public bool HasHrFile { get; set; }
        /// <summary>Whether the employee is included in payroll.</summary>
        public bool InPayroll { get; set; }
        public string? BranchName { get; set; }
        public string? DepartmentName { get; set; }
        public string? DesignationName { get; set; }
        public string? NationalityName { get; set; }
        public DateTime? JoinDate { get; set; }
        public DateTime? LeftDate { get; set; }
        /// <summary>
        /// A precomputed display figure. It is not recalculated from the pay lines here.
        /// </summary>
        public decimal MonthlyGross { get; set; }
        /// <summary>The soonest-expiring ID / passport / labour card — null if
        /// there is none on record.</summary>
        public DateTime? NextExpiryDate { get; set; }
    }

    /// <summary>The filter bar's inputs for the employee list — every field
    /// null or false means "show everything".</summary>
    public class HrEmployeeFilter
    {
        public string? Search { get; set; }
        public int? BranchId { get; set; }
        public int? DepartmentId { get; set; }
        /// <summary>
        /// False hides employees who have left, so the default filter does not show "everything" on
        /// this field.
        /// </summary>
        public bool IncludeLeft { get; set; }
        /// <summary>True lists only employees who are in payroll.</summary>
        public bool PayrollOnly { get; set; }
    }

    /// <summary>One document expiry the report shows — ID, passport and
    /// labour card flattened into one list so one grid covers all three.</summary>
    public class HrDocumentExpiry
    {
        public int EmployeeId { get; set; }
        public string Name { get; set; } = "";
        public string? Code { get; set; }
        public string? BranchName { get; set; }
        /// <summary>Which document this row is — "ID", "Passport", or "Labour card".</summary>
        public string Document { get; set; } = "";
        public string? Number { get; set; }
        public DateTime ExpiryDate { get; set; }
        /// <summary>Days from today to <see cref="ExpiryDate"/> — zero or
        /// negative means it's already past.</summary>
        public int DaysLeft { get; set; }
    }

    // ================================================================
    // SALARY COMPONENTS
    // ----------------------------------------------------------------
    // PayComponent is the *catalogue* entry — what a Housing allowance is.
    // AccId, when set, ties the component to an account.
    // ================================================================
    public class PayComponent
    {
        public int Id { get; set; }
        public string Code { get; set; } = "";
        /// <summary>The regional display name.</summary>
        public string? RegionalName { get; set; }
        public string Name { get; set; } = "";
        public PayComponentKind Kind { get; set; } = PayComponentKind.Earning;
        public PayCalcType CalcType { get; set; } = PayCalcType.FixedAmount;
        /// <summary>For <see cref="PayCalcType.PercentOfBasic"/>.</summary>
        public decimal? Percent { get; set; }
        public PayComponentRole SystemRole { get; set; }

        /// <summary>Pro-rate the figure by days worked vs the month's calendar
        /// days when a payroll covers only part of a month.</summary>
        public bool ProratedByDays { get; set; } = true;

        /// <summary>Whether the component counts toward the social insurance
        /// wage base. Off by default.</summary>
        public bool InSocialInsuranceWage { get; set; }

        /// <summary>Whether the component counts toward the end-of-service
        /// gratuity wage base.</summary>
        public bool InEndOfServiceWage { get; set; }

        /// <summary>Whether this component counts toward the wage base used
        /// to pay salary for a period the employee was on paid leave. Off by
        /// default.</summary>
        public bool InLeaveWage { get; set; }
        public bool IsActive { get; set; } = true;

        /// <summary>Not part of the standing salary — set per payroll.</summary>
        public bool IsVariablePay { get; set; }

        /// <summary>An account this component is tied to.</summary>
        public int? AccId { get; set; }

        /// <summary>Display name of <see cref="AccId"/>'s account.</summary>
        public string? AccName { get; set; }

        /// <summary>Display order on a breakdown.</summary>
        public int SortOrder { get; set; }

        /// <summary>Whether any employee salary breakdown still points at this
        /// component.</summary>
        public bool InUse { get; set; }
    }
}
