/*
 * Carries the display name and password for admin setup; both fields start as empty strings.
 */
using System.ComponentModel.DataAnnotations;

namespace ObsaLia.Models.CompanyModels
{
    public class AdminSetupRequest
    {
        // Optional display name.
        public string Name { get; set; } = "";
        public string Password { get; set; } = "";
    }
}
