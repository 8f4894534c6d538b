namespace ObsaLia.Models.DocumentModels
{
    /// <summary>A document physically held in HR custody.</summary>
    public class DocumentCustody
    {
        public const string AttachmentRefType = "DocumentCustody";

        public int Id { get; set; }
        public int EmployeeId { get; set; }
        /// <summary>A register in the Document Expiry module — its scans are shared.</summary>
        public int? DocumentRecordId { get; set; }
        public HrFileDocument? HrFileItem { get; set; }
        public string? Description { get; set; }
        public string? StorageLocation { get; set; }
        public bool ConsentGiven { get; set; }
        public DateTime? ConsentDate { get; set; }
        public DateTime? ExpectedReturnDate { get; set; }
        public string? Notes { get; set; }
        public int UserIdAdd { get; set; }
        public DateTime CreatedAt { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime? UpdatedAt { get; set; }

        // Joined / computed
        public string? EmployeeName { get; set; }
        public string? EmployeeCode { get; set; }
        public int? BranchId { get; set; }
        public string? BranchName { get; set; }
        public DateTime? EmployeeLeftDate { get; set; }
        public string? DocumentTypeName { get; set; }
        public string? DocumentTypeRegionalName { get; set; }
        public string? DocumentNo { get; set; }
        public DateTime? ReceivedDate { get; set; }
        public DateTime? LastMovementDate { get; set; }
        public string? LastMovementPerson { get; set; }
        public string? LastMovementReason { get; set; }
        public int AttachmentCount { get; set; }
        /// <summary>Single-file custody slip: when it was given back.</summary>
        public DateTime? ReceivedOn { get; set; }
        /// <summary>Single-file custody slip: who gave it back.</summary>
        public string? ReceivedFrom { get; set; }
        /// <summary>
        /// False when HrFileItem is null.
        /// </summary>
        public bool IsPassport => HrFileItem == HrFileDocument.Passport;

        /// <summary>
        /// A new custody starts as held by HR, the same status a Received movement produces.
        /// </summary>
        public DocumentCustodyStatus Status { get; set; } = DocumentCustodyStatus.InCustody;
        /// <summary>
        /// Initialised so a freshly built record never has a null Movements list.
        /// </summary>
        public List<DocumentCustodyMovement> Movements { get; set; } = new();

        /// <summary>
        /// Only documents out on a temporary issue can be overdue, and only from the day after the
        /// expected return. Time of day is ignored, so a return date of today is not yet overdue.
        /// </summary>
        public bool IsOverdue =>
            Status == DocumentCustodyStatus.TemporarilyOut &&
            ExpectedReturnDate.HasValue &&
            ExpectedReturnDate.Value.Date < DateTime.Today;

        /// <summary>
        /// Whole days past the expected return: expected on the 1st and viewed on the 4th gives 3.
        /// The value is null when not overdue, never 0, since overdue needs the date to be strictly
        /// before today.
        /// </summary>
        public int? DaysOverdue => IsOverdue ? (DateTime.Today - ExpectedReturnDate!.Value.Date).Days : null;
    }

    public class DocumentCustodyMovement
    {
        public int Id { get; set; }
        public int CustodyId { get; set; }
        public DocumentCustodyMovementType MovementType { get; set; }
        public DateTime MovementDate { get; set; }
        public string? PersonName { get; set; }
        public string? Reason { get; set; }
        public DateTime? ExpectedReturnDate { get; set; }
        public int UserIdAdd { get; set; }
        public DateTime CreatedAt { get; set; }

        public string? CreatedByName { get; set; }
    }

    public class DocumentCustodyMovementRequest
    {
        public DocumentCustodyMovementType MovementType { get; set; }
        public DateTime? MovementDate { get; set; }
        public string? PersonName { get; set; }
        public string? Reason { get; set; }
        public DateTime? ExpectedReturnDate { get; set; }
    }

    public class DocumentCustodyFilter
    {
        public int? EmployeeId { get; set; }
        public int? BranchId { get; set; }
        public DocumentCustodyStatus? Status { get; set; }
        /// <summary>Include employees who have left.</summary>
        public bool IncludeReleased { get; set; }
        public bool OverdueOnly { get; set; }
        public string? Search { get; set; }
    }

    /// <summary>Custody summary for an employee — drives the Employees-screen indicator.</summary>
    public class DocumentCustodyEmployeeSummary
    {
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; } = "";
        public string? EmployeeCode { get; set; }
        public string? BranchName { get; set; }
        public DateTime? LeftDate { get; set; }
        public int InCustody { get; set; }
        public int TemporarilyOut { get; set; }
        public int Overdue { get; set; }
        public int Released { get; set; }
        /// <summary>
        /// Counts the documents HR still answers for. Released ones are left out, and Overdue is
        /// not added on top.
        /// </summary>
        public int Held => InCustody + TemporarilyOut;
    }

    public static class DocumentCustodyText
    {
        /// <summary>
        /// Any value not listed reads as "Contract".
        /// </summary>
        public static string HrFileItemText(HrFileDocument item) => item switch
        {
            HrFileDocument.Passport => "Passport",
            HrFileDocument.IdCard => "ID / Iqama",
            HrFileDocument.LabourCard => "Labour card / work permit",
            _ => "Contract",
        };

        /// <summary>
        /// Anything other than TemporarilyOut or Released reads as "In custody".
        /// </summary>
        public static string StatusText(DocumentCustodyStatus status) => status switch
        {
            DocumentCustodyStatus.TemporarilyOut => "Temporarily out",
            DocumentCustodyStatus.Released => "Released",
            _ => "In custody",
        };

        /// <summary>
        /// Received is the fallback label for any unlisted movement type.
        /// </summary>
        public static string MovementText(DocumentCustodyMovementType type) => type switch
        {
            DocumentCustodyMovementType.IssuedTemporarily => "Issued temporarily",
            DocumentCustodyMovementType.ReturnedToHr => "Returned to HR",
            DocumentCustodyMovementType.Released => "Released",
            _ => "Received",
        };

        /// <summary>The status a movement produces.</summary>
        public static DocumentCustodyStatus StatusAfter(DocumentCustodyMovementType type) => type switch
        {
            DocumentCustodyMovementType.IssuedTemporarily => DocumentCustodyStatus.TemporarilyOut,
            DocumentCustodyMovementType.Released => DocumentCustodyStatus.Released,
            _ => DocumentCustodyStatus.InCustody,
        };

        /// <summary>Which movements make sense from a given status. Released is end of life.</summary>
        public static bool Allowed(DocumentCustodyStatus current, DocumentCustodyMovementType type) => type switch
        {
            // Temporarily issuing makes sense while HR still holds it
            DocumentCustodyMovementType.IssuedTemporarily => current == DocumentCustodyStatus.InCustody,
            // Returning needs it to be out
            DocumentCustodyMovementType.ReturnedToHr => current == DocumentCustodyStatus.TemporarilyOut,
            DocumentCustodyMovementType.Released => current != DocumentCustodyStatus.Released,
            // Receiving again reopens a released document
            DocumentCustodyMovementType.Received => current == DocumentCustodyStatus.Released,
            _ => false,
        };
    }

    /// <summary>A document type from the shared picklist (Settings > Document Types).</summary>
    public class DocumentType
    {
        public int Id { get; set; }
        public string Name { get; set; } = "";
        public string? RegionalName { get; set; }
        public DocumentOwnerType AppliesTo { get; set; } = DocumentOwnerType.Company;
        /// <summary>
        /// Used when a record leaves its own AlertDays null.
        /// </summary>
        public int DefaultAlertDays { get; set; } = 30;
        /// <summary>Renew adds this many months to the old expiry; null means tell the user instead.</summary>
        public int? RenewalMonths { get; set; }
        public bool IsActive { get; set; } = true;
        public int RecordCount { get; set; }
    }

    /// <summary>One document a company, branch, or employee has that expires.</summary>
    public class DocumentRecord
    {
        public int Id { get; set; }
        public int? EmployeeId { get; set; }
        public int? FixedAssetId { get; set; }
        public string? OwnerName { get; set; }
        /// <summary>For branch filtering; company-wide rows may carry their own branch too.</summary>
        public int? BranchId { get; set; }
        public int DocumentTypeId { get; set; }
        public string? DocumentNo { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string? IssuedBy { get; set; }
        /// <summary>Null uses the type's default.</summary>
        public int? AlertDays { get; set; }
        public DocumentRecordStatus Status { get; set; } = DocumentRecordStatus.Active;
        public string? Notes { get; set; }
        public int? RenewedById { get; set; }
        public int UserIdAdd { get; set; }
        public DateTime CreatedAt { get; set; }
        public int? UserIdModify { get; set; }
        public DateTime? UpdatedAt { get; set; }

        // Joined / computed
        public DocumentOwnerType OwnerType { get; set; } = DocumentOwnerType.Company;
        public string? OwnerCode { get; set; }
        public string? BranchName { get; set; }
        public string? DocumentTypeName { get; set; }
        public string? DocumentTypeRegionalName { get; set; }
        public int DefaultAlertDays { get; set; }
        public int? RenewalMonths { get; set; }
        public int AttachmentCount { get; set; }
        public string? CreatedByName { get; set; }

        /// <summary>
        /// Only null falls back to the type's default; an explicit 0 on the record is kept.
        /// </summary>
        public int EffectiveAlertDays => AlertDays ?? DefaultAlertDays;

        /// <summary>
        /// Whole calendar days to expiry, ignoring time of day. Expiry on the 10th viewed on the
        /// 7th gives 3, on the day itself 0, and negative afterwards. Null when no expiry date is
        /// set.
        /// </summary>
        public int? DaysLeft => ExpiryDate.HasValue
            ? (ExpiryDate.Value.Date - DateTime.Today).Days : null;

        /// <summary>Derived rather than stored, so the banner never lies about today.</summary>
        public DocumentExpiryState ExpiryState => DocumentExpiry.StateOf(Status, DaysLeft, EffectiveAlertDays);

        /// <summary>Attachments live with the owner whose screen the user views them from.</summary>
        public string? AttachmentRefType => DocumentExpiry.AttachmentRefType(OwnerType);
    }

    /// <summary>One row of the expiry dashboard, which unions the register with HR passports.</summary>
    public class DocumentExpiryRow
    {
        /// <summary>Null for a passport taken from HR Files - it has no register row.</summary>
        public int? RecordId { get; set; }
        public DocumentOwnerType OwnerType { get; set; }
        public int? OwnerId { get; set; }
        public string OwnerName { get; set; } = "";
        public string? OwnerCode { get; set; }
        public string? BranchName { get; set; }
        public string DocumentTypeName { get; set; } = "";
        public string? DocumentTypeRegionalName { get; set; }
        public string? DocumentNo { get; set; }
        /// <summary>
        /// Non-nullable here, unlike DocumentRecord.ExpiryDate, so every dashboard row carries a
        /// date.
        /// </summary>
        public DateTime ExpiryDate { get; set; }
        public int AlertDays { get; set; }
        /// <summary>
        /// Stored on the row rather than derived from ExpiryDate as DocumentRecord does.
        /// </summary>
        public int DaysLeft { get; set; }

        /// <summary>
        /// A null RecordId is the only marker of a row taken from HR Files rather than the
        /// register.
        /// </summary>
        public bool FromHrFile => RecordId == null;
        /// <summary>
        /// Only two states arise here. A document expiring today (DaysLeft 0) still counts as Due,
        /// and AlertDays plays no part.
        /// </summary>
        public DocumentExpiryState State => DaysLeft >= 0
            ? DocumentExpiryState.Due : DocumentExpiryState.Expired;
    }

    public class DocumentExpiryFilter
    {
        public DocumentOwnerType? OwnerType { get; set; }
        public int? BranchId { get; set; }
        public int? DocumentTypeId { get; set; }
        /// <summary>Null shows every document, including ones that have already lapsed.</summary>
        public int? WithinDays { get; set; }
        public string? Search { get; set; }
    }

    /// <summary>The one settings row: email alerts, daily and on request.</summary>
    public class DocumentAlertSetting
    {
        public bool EmailEnabled { get; set; }
        public DocumentAlertFrequency Frequency { get; set; } = DocumentAlertFrequency.Daily;
        /// <summary>Hour of day the sweep runs, in the tenant's own clock.</summary>
        public int SendHour { get; set; } = 8;
        public string? Recipients { get; set; }
        public int HrAlertDays { get; set; } = 60;
        /// <summary>Minutes east of UTC for the tenant; the server has no idea what time it is for them.</summary>
        public int UtcOffsetMinutes { get; set; }
        public DateTime? LastSentAt { get; set; }
        public string? LastError { get; set; }
        public int? UserIdModify { get; set; }
    }

    /// <summary>Renewal adds a new row in one step, keeping the lapsed one for the history.</summary>
    public class DocumentRenewRequest
    {
        public string? DocumentNo { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string? IssuedBy { get; set; }
        public string? Notes { get; set; }
    }
}
