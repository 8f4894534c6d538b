/*
 * Request for creating accounts in bulk: type, parent and user ids are held once for all rows;
 * each row holds one account's text fields.
 */
namespace ObsaLia.Models.NonDBModels;

public class AccountBulkCreateRequest
{
    public int AccTypeId { get; set; }
    public int ParentId { get; set; }
    public int UserId { get; set; }
    public List<AccountBulkRow> Rows { get; set; } = new();
}

public class AccountBulkRow
{
    public string? AccNumber { get; set; }
    public string? AccName { get; set; }
    public string? RegionalName { get; set; }
    public string? Description { get; set; }
}
