using System;
using ObsaLia.Models.UserModels;

namespace ObsaLia.Models.MasterModels;

/// <summary>
/// A node in the chart of accounts tree. Mirrors AC_ChartOfAccounts.
/// Hierarchy is walked client-side via <see cref="Children"/> — this class
/// has no parent navigation, so a request projecting Account + its subtree
/// stays serialisable without a cycle.
/// </summary>
public class Account
{
    public int Id { get; set; }
    /// <summary>
    /// Links the account to its parent row by Id. Tree walking itself uses Children.
    /// </summary>
    public int ParentId { get; set; }

    public int AccTypeId { get; set; }
    public string? AccTypeName { get; set; }

    public string? AccNumber { get; set; }
    public string? AccName { get; set; }
    public string? RegionalName { get; set; }

    public string? Description { get; set; }
    public string? Note { get; set; }

    public bool IsFreeze { get; set; }
    public bool IsActive { get; set; }
    public bool IsGroup { get; set; }
    public bool IsLocked { get; set; }

    public int OpBalTrId { get; set; }
    public string? FullPathName { get; set; }
    public int AccountLevel { get; set; }

    public int UserIdCreated { get; set; }
    public int UserIdModified { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime? UpdatedAt { get; set; }

    /// <summary>
    /// This has no initializer and stays null unless the query loads the account type.
    /// </summary>
    public AccountType accountType { get; set; }

    /// <summary>
    /// Never returns null. AccNumber "11000" with AccName "Cash" gives "11000 - Cash", and both
    /// null give " - ".
    /// </summary>
    public override string ToString() { return DisplayMember ?? ""; }

    public string? DisplayMember => $"{AccNumber} - {AccName}";

    // ── Descendant balance & ledger-search parent context ──
    // Populated only by controllers that explicitly request this data; the
    // standard GetAccounts() / DropdownData() responses leave these zeroed
    // (serialised away by the global NullIgnore + handwritten projections).

    /// <summary>Self + all descendants' signed balance, used by the Parent Account dependent dropdown mode.</summary>
    public decimal AccBalance { get; set; }

    /// <summary>Number/name/localised-name of the parent account — populated only by
    /// the Account Ledger Search Accounts endpoint so each result card can say
    /// "parent: <X>" without an extra round trip.</summary>
    public string? ParentAccNumber { get; set; }
    public string? ParentAccName { get; set; }
    public string? ParentLocalName { get; set; }

    /// <summary>Hierarchical view — populated by Reports → Chart of Accounts Excel (and
    /// later per-group filtering on the screen). Empty for the standard list endpoints.</summary>
    public System.Collections.Generic.List<Account> Children { get; set; } = new();
}
