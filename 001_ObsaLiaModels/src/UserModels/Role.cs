namespace ObsaLia.Models.UserModels
{
    /// <summary>
    /// A role holds the rights; users inherit all of them through RoleId.
    /// </summary>
    public class Role
    {
        public int Id { get; set; }
        public required string RoleName { get; set; }
        public string? Description { get; set; }
        /// <summary>
        /// Optional client-side route to land on right after login when this
        /// role logs in (e.g. "/sales/reporting/vansales/driver" for a van
        /// driver). Null = use the site-wide default (Index.razor: Home).
        /// </summary>
        public string? DefaultLandingRoute { get; set; }
        /// <summary>
        /// Rights and Users stay null unless they are loaded explicitly.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        // Navigation
        public List<RoleRight>? Rights { get; set; }
        public List<AppUser>?   Users  { get; set; }
    }
}
