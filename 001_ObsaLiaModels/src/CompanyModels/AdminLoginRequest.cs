/*
 * Carries an administrator's login email and password, both defaulting to empty strings.
 */
using System.ComponentModel.DataAnnotations;

namespace ObsaLia.Models.CompanyModels
{
    public class AdminLoginRequest
    {
        public string Email { get; set; } = "";
        public string Password { get; set; } = "";
    }
}
