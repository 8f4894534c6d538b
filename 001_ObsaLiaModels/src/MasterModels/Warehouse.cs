/*
 * Holds a warehouse tied to a branch, with a code, name, optional address, virtual and
 * unpacked-stock flags, and an active flag that starts true.
 */
namespace ObsaLia.Models.MasterModels
{
    public class Warehouse
    {
        public int Id { get; set; }
        public int BranchId { get; set; }
        public required string Code { get; set; }
        public required string Name { get; set; }
        public string? LocationAddress { get; set; }
        public bool IsVirtual { get; set; }
        public bool AllowUnpackedStock { get; set; }
        public bool IsActive { get; set; } = true;
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public string? BranchName { get; set; }

        /// <summary>
        /// Puts the code in brackets before the name, so code W01 and name Main give "[W01] Main".
        /// </summary>
        public string DisplayName => $"[{Code}] {Name}";
    }
}
