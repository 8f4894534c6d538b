namespace ObsaLia.Models.CommonModels;

/// <summary>
/// Everything settings needs to show how the closed books are being managed - the date the books are closed
/// up to, the unlock windows, and what has been done since.
/// </summary>
public class BooksClosingStatus
{
    /// <summary>
    /// Null means the books are not closed at all.
    /// </summary>
    public DateTime? ClosedUpTo { get; set; }
    public List<BooksUnlock> Unlocks { get; set; } = [];
    public List<BooksClosingLog> History { get; set; } = [];
}

/// The books closing date and the unlock windows open now, which saving a dated document is checked against.
public class BooksClosingInfo
{
    /// <summary>
    /// Null means no date is locked.
    /// </summary>
    public DateTime? ClosedUpTo { get; set; }

    /// No closing date means every date is open; a date inside an unlock window is open too.
    public bool IsLocked(DateTime date) => ClosedUpTo.HasValue
        && date.Date <= ClosedUpTo.Value.Date
        && !Unlocked.Any(u => date.Date >= u.FromDate.Date && date.Date <= u.ToDate.Date);
    public List<BooksUnlockRange> Unlocked { get; set; } = [];
}

public class BooksUnlockRange
{
    /// <summary>
    /// Both dates inclusive; a range with FromDate after ToDate opens no day.
    /// </summary>
    public DateTime FromDate { get; set; }
    public DateTime ToDate { get; set; }
}

/// <summary>A window of dates inside the closed period that can be edited again, for one user or everyone.</summary>
public class BooksUnlock
{
    public int Id { get; set; }
    public DateTime FromDate { get; set; }
    public DateTime ToDate { get; set; }
    public string Reason { get; set; } = "";

    /// Null reopens the range for everyone.
    public int? UserId { get; set; }
    /// <summary>
    /// The window ends at this time even if nobody closes it.
    /// </summary>
    public DateTime ExpiresAt { get; set; }
    public int UserIdAdd { get; set; }
    public DateTime CreatedAt { get; set; }

    /// Set once the window has been closed, and kept as part of the history rather than deleted.
    public DateTime? ClosedAt { get; set; }
    public int? UserIdClosed { get; set; }

    public string? UserName { get; set; }
    public string? AddedByName { get; set; }
    public string? ClosedByName { get; set; }
    /// <summary>
    /// Filled in from outside rather than worked out here from ExpiresAt and ClosedAt.
    /// </summary>
    public bool IsOpen { get; set; }
}

/// <summary>One change to the books closing, with who made it and when.</summary>
public class BooksClosingLog
{
    public int Id { get; set; }
    public BooksClosingAction Action { get; set; }
    public DateTime? OldDate { get; set; }
    public DateTime? NewDate { get; set; }
    /// <summary>
    /// Set for entries about an unlock; the dates below come from that unlock.
    /// </summary>
    public int? UnlockId { get; set; }
    public string Reason { get; set; } = "";
    public int UserIdAdd { get; set; }
    public DateTime CreatedAt { get; set; }

    public string? UserName { get; set; }

    // The period reopened by the unlock this entry refers to, and who it was opened for.
    public DateTime? UnlockFromDate { get; set; }
    public DateTime? UnlockToDate { get; set; }
    public string? UnlockUserName { get; set; }
}

/// <summary>Settings' Books closing screen: the date, and who is making the change and why.</summary>
public class SetBooksClosingRequest
{
    /// <summary>
    /// Null removes the closing date, opening every day.
    /// </summary>
    public DateTime? ClosedUpTo { get; set; }
    public int UserId { get; set; }
    public string Reason { get; set; } = "";
}

/// <summary>Settings' unlock buttons: a window of dates a closed period can still be edited in, for one user or everyone.</summary>
public class OpenBooksUnlockRequest
{
    public DateTime FromDate { get; set; }
    public DateTime ToDate { get; set; }

    /// Null opens the period for everyone; otherwise only this login may edit in it.
    public int? ForUserId { get; set; }
    /// <summary>
    /// How long the window lasts, four hours unless asked otherwise.
    /// </summary>
    public int Hours { get; set; } = 4;
    public string Reason { get; set; } = "";
    public int UserId { get; set; }
}

/// <summary>Close one of the unlock windows before its time is up.</summary>
public class CloseBooksUnlockRequest
{
    public int UserId { get; set; }
    public string Reason { get; set; } = "";
}
