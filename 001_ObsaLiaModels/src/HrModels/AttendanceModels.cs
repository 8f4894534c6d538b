using System;
using System.Collections.Generic;
using System.Linq;

namespace ObsaLia.Models.HrModels
{
    // ================================================================
    // ATTENDANCE
    // ----------------------------------------------------------------
    // Raw punches are the source of truth — a manual entry is just a
    // punch with PunchSource.Manual, and AttendanceDay is derived from
    // the punches.
    // ================================================================

    public static class AttendanceNames
    {
        /// <summary>
        /// Every status not named here falls to "Present", including any new enum member. Add a
        /// case when a status is added.
        /// </summary>
        public static string StatusName(AttendanceDayStatus status) => status switch
        {
            AttendanceDayStatus.Absent => "Absent",
            AttendanceDayStatus.Weekend => "Weekend",
            AttendanceDayStatus.Holiday => "Holiday",
            AttendanceDayStatus.Excused => "Excused",
            _ => "Present",
        };
    }

    public class AttendanceDevice
    {
        public int Id { get; set; }
        public string Name { get; set; } = "";
        public string? SerialNo { get; set; }
        public AttendanceDeviceConnection ConnectionType { get; set; } = AttendanceDeviceConnection.DevicePush;
        public int? BranchId { get; set; }
        public bool IsActive { get; set; } = true;
        public DateTime? LastContactAt { get; set; }
        public DateTime? LastPunchAt { get; set; }

        // Display fields
        public string? BranchName { get; set; }
        public int PunchCount { get; set; }
    }

    public class AttendancePunch
    {
        /// <summary>
        /// A long key, because punches pile up much faster than the other records.
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// Null when the AttendanceCode matched no employee. These punches feed UnmatchedCodes.
        /// </summary>
        public int? EmployeeId { get; set; }

        /// <summary>Raw card number exactly as the device reported it — kept so
        /// a punch for an unknown card is still on record.</summary>
        public string AttendanceCode { get; set; } = "";

        /// <summary>Punch time as the device reported it.</summary>
        public DateTime PunchTime { get; set; }
        public PunchDirection Direction { get; set; }
        public PunchSource Source { get; set; }
        public int? DeviceId { get; set; }

        // Display fields
        public string? DeviceName { get; set; }
    }

    /// <summary>What a manual entry (or a correction to an existing one)
    /// carries from the dialog.</summary>
    public class ManualPunchRequest
    {
        public int EmployeeId { get; set; }
        public DateTime PunchTime { get; set; }
        public PunchDirection Direction { get; set; }
    }

    /// <summary>One employee's totals for a date range — what the attendance
    /// sheet's employee list shows.</summary>
    public class AttendanceSummary
    {
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; } = "";
        public string? EmployeeCode { get; set; }
        public string? BranchName { get; set; }
        public string? AttendanceCode { get; set; }

        public int PresentDays { get; set; }
        public int AbsentDays { get; set; }
        public int ExcusedDays { get; set; }

        /// <summary>Days with late arrival, and the total minutes across them.</summary>
        public int LateDays { get; set; }
        public int LateMinutes { get; set; }

        /// <summary>Minutes worked on working days, overtime included.</summary>
        public int WorkedMinutes { get; set; }

        /// <summary>Overtime on a <i>scheduled</i> working day.</summary>
        public int OvertimeMinutes { get; set; }

        /// <summary>Work on a weekend or holiday.</summary>
        public int RestDayOvertimeMinutes { get; set; }

        public int MissingPunchDays { get; set; }
    }

    public class AttendanceSheetFilter
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int? BranchId { get; set; }
        public int? DepartmentId { get; set; }
        public int? EmployeeId { get; set; }
    }

    /// <summary>The attendance sheet's worth of data for one filter —
    /// <see cref="Employees"/> drives its list column, <see cref="Days"/> the
    /// days grid beside it, <see cref="UnmatchedCodes"/> a management alert.</summary>
    public class AttendanceSheet
    {
        public List<AttendanceSummary> Employees { get; set; } = new();
        public List<AttendanceDay> Days { get; set; } = new();

        /// <summary>Card numbers that have punched but don't match any
        /// employee.</summary>
        public List<UnmatchedAttendanceCode> UnmatchedCodes { get; set; } = new();
    }

    public class UnmatchedAttendanceCode
    {
        public string AttendanceCode { get; set; } = "";
        public int PunchCount { get; set; }
        public DateTime FirstPunch { get; set; }
        public DateTime LastPunch { get; set; }
    }

    public class RecalculateAttendanceRequest
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int? EmployeeId { get; set; }
    }

    // ================================================================
    // IMPORT (Excel)
    // ----------------------------------------------------------------
    // Preview-then-apply: the uploaded file is referred to by its
    // upload token, with the Excel columns mapped onto system fields.
    // ================================================================

    /// <summary>
    /// The system fields an Excel column can be mapped onto, per layout.
    /// </summary>
    public static class AttendanceImportFields
    {
        /// <summary>
        /// Any layout other than Days gets the Punches fields, so a new layout silently maps as
        /// punches.
        /// </summary>
        public static List<AttendanceImportField> Of(AttendanceImportLayout layout) =>
            layout == AttendanceImportLayout.Days ? Days : Punches;

        /// <summary>
        /// A single static instance shared by every caller. Mutating it, or the fields inside it,
        /// changes the field list for every import.
        /// </summary>
        public static readonly List<AttendanceImportField> Punches = new()
        {
            new() { Key = "Code", Label = "Attendance code (AC-No.)", IsRequired = true },
            new() { Key = "DateTime", Label = "Date and time" },
            new() { Key = "Date", Label = "Date (when the time is in its own column)" },
            new() { Key = "Time", Label = "Time" },
            new() { Key = "Direction", Label = "In / Out (State)" },
        };

        public static readonly List<AttendanceImportField> Days = new()
        {
            new() { Key = "Code", Label = "Attendance code", IsRequired = true },
            new() { Key = "Date", Label = "Date", IsRequired = true },
            new() { Key = "In", Label = "Time in" },
            new() { Key = "Out", Label = "Time out" },
            new() { Key = "Status", Label = "Status (Present / Absent / Excused)" },
            new() { Key = "Note", Label = "Note" },
        };
    }

    public class AttendanceImportColumn
    {
        /// <summary>
        /// Null leaves this field unmapped.
        /// </summary>
        public string? ExcelColumn { get; set; }
        public string FieldKey { get; set; } = "";
    }

    public class AttendanceImportRequest
    {
        public string UploadToken { get; set; } = "";
        public AttendanceImportLayout Layout { get; set; } = AttendanceImportLayout.Punches;
        public List<AttendanceImportColumn> Columns { get; set; } = new();

        /// <summary>The file's date convention — true reads DD/MM/YYYY.</summary>
        public bool DayFirst { get; set; } = true;
    }
}
