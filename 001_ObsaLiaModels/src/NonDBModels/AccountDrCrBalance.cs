namespace ObsaLia.Models.NonDBModels;

public class AccountDrCrBalance
{
    public int AccId { get; set; }
    /// <summary>
    /// Unsigned by itself. Its sign only has meaning together with ValueIncreaseBy.
    /// </summary>
    public decimal Balance { get; set; }

    /// <summary>
    /// Which ValueType increases this balance — "Debit" or "Credit". Caller
    /// is expected to branch on it (e.g. ValueIncreaseBy == "Debit" → +Balance,
    /// else -Balance) to produce a signed net, since each Charts of Accounts
    /// node advertises the normal-balance side of its DrCr.
    /// </summary>
    public string ValueIncreaseBy { get; set; } = nameof(MoneyDirection.Debit);
}
