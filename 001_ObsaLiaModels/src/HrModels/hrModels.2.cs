namespace ObsaLia.Models.HrModels;

/// <summary>Permanent or fixed-term employment.</summary>
public enum HrContractType { Unlimited = 1, Limited = 2 }

/// <summary>
/// A pay component's calculation method. Only PercentOfBasic takes a value;
/// the others are entered on the run.
/// </summary>
public enum PayCalcType
{
    FixedAmount = 1,     // a fixed amount, same each run, not entered per run
    PercentOfBasic = 2,  // a percentage of the basic salary
    EnteredEachRun = 3   // a one-off amount typed on the specific run
}

/// <summary>
/// What a pay component IS. None = an ordinary component.
/// </summary>
public enum PayComponentRole
{
    /// <summary>
    /// None is 0, so a component with no role set is an ordinary one.
    /// </summary>
    None = 0,
    Basic = 1,
    Housing = 2,
    Overtime = 3,
    // Days deducted for absence.
    Absence = 4
}

/// <summary>Payroll run lifecycle.</summary>
public enum PayrollRunStatus { Draft = 1, Approved = 2, Posted = 3, Cancelled = 4 }

/// <summary>Payroll line classification.</summary>
public enum PayrollLineType
{
    Earning = 1,
    Deduction = 2,
    EmployeeContribution = 3,
    EmployerContribution = 4
}

/// <summary>Earning vs deduction for a pay-element catalog row.</summary>
public enum PayComponentKind { Earning = 1, Deduction = 2 }

/// <summary>How an attendance machine connects, declared on the device row.</summary>
public enum AttendanceDeviceConnection
{
    /// <summary>
    /// Numbering starts at 1, so a device row whose connection was never set holds 0, which matches
    /// neither member.
    /// </summary>
    DevicePush = 1,
    LocalAgent = 2    // through a local agent on the on-site PC
}

/// <summary>Day-status segment.</summary>
public enum AttendanceDayStatus
{
    Present = 1,
    Absent = 2,
    Weekend = 3,
    Holiday = 4,
    Excused = 5       // an excused day-off (vacation segment)
}

/// <summary>Import file layout.</summary>
public enum AttendanceImportLayout
{
    Punches = 1,   // one row per punch
    Days = 2       // one row per employee per day (totals)
}

/// <summary>Punch direction.</summary>
public enum PunchDirection
{
    /// <summary>
    /// Unknown is 0, so a punch whose direction was never set reads as Unknown.
    /// </summary>
    Unknown = 0,
    In = 1,
    Out = 2
}

/// <summary>How a punch entered the system.</summary>
public enum PunchSource
{
    /// <summary>
    /// No member uses 2, so casting 2 to PunchSource gives an unnamed value.
    /// </summary>
    Device = 1,    // read from a device
    Excel = 3,    // Excel import
    Manual = 4     // entered on the punch editor
}

/// <summary>Salary payment method on salary-payment vouchers.</summary>
public enum SalaryPaymentMethod { BankTransfer = 1, Cash = 2, SalaryCard = 3 }

/// <summary>Salary payment voucher status.</summary>
public enum SalaryPaymentStatus { Posted = 1, Cancelled = 2 }

/// <summary>Social insurance scheme per employee.</summary>
public enum SocialInsuranceScheme
{
    /// <summary>
    /// None is 0, so an employee with no scheme set reads as None.
    /// </summary>
    None = 0,
    GosiSaudiLegacy = 1,
    GosiSaudiNew = 2,
    GosiNonSaudi = 3,
    GpssaNew = 4,
    GpssaLegacy = 5,
    GccNational = 6
}
