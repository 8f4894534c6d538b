namespace ObsaLia.Models.UserModels
{
    /// <summary>
    /// Login account. Its rights come through RoleId, and branch scope through HasAllBranchAccess.
    /// </summary>
    public class AppUser
    {
        public int        Id               { get; set; }
        public required string Name        { get; set; }
        public required string Email       { get; set; }
        public required string Password    { get; set; }
        public bool       IsMaster         { get; set; }
        public bool       IsActive         { get; set; }

        // Password reset fields (NEW — stored in AppUsers table)
        public string?    ResetOtpCode     { get; set; }
        /// <summary>
        /// The OTP can be used only before this expiry, and IsResetOtpVerified must be set before a
        /// new password is accepted.
        /// </summary>
        public DateTime?  ResetOtpExpiry   { get; set; }
        public bool       IsResetOtpVerified { get; set; }


        /// <summary>
        /// Foreign key for UserRole; UserRole is null unless it is loaded.
        /// </summary>
        public int        RoleId           { get; set; }
        public DateTime   CreatedAt        { get; set; }
        public DateTime?  UpdatedAt        { get; set; }

        public Role?      UserRole         { get; set; }

        // NEW — branch access control
        // false (default) = restricted to UserBranches records
        // true            = can access ALL branches (e.g. SuperAdmin)
        public bool       HasAllBranchAccess { get; set; } = false;

        // ── Appearance / navigation preferences (persisted per user) ──
        // Saved when the user saves the Settings page; restored after login and
        // whenever the server-backed session is restored. Empty / null = fall
        // back to the localStorage value or the default.

        /// <summary>
        /// Chosen UI language (a CultureInfo name, e.g. "en-US" or "is-IS").
        /// Persisted server-side so the language follows the USER ACCOUNT and is
        /// restored after login, session restore and on any browser or device.
        /// </summary>
        public string? UiLanguage { get; set; }

        /// <summary>
        /// Which sidebar group opens by default on Home / Dashboard — one of
        /// "Visual", "Icon" or "Grid".
        /// </summary>
        public string? DefaultNavGroup { get; set; }
    }
}
