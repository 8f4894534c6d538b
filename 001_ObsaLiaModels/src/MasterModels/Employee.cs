/*
 * Describes an employee master record with contact details, an active flag and audit stamps. It
 * turns an EmployeeType into a display label through the static TypeText, which EmployeeTypeText
 * calls with the instance's own type.
 */
using System;

namespace ObsaLia.Models.MasterModels
{
    public class Employee
    {
        public int Id { get; set; }
        public required string Name { get; set; }
        public string Code { get; set; }
        public string Email { get; set; }
        public string PhoneNo { get; set; }
        public bool IsSalesMan { get; set; } = false;
        public EmployeeType EmployeeType { get; set; } = EmployeeType.Normal;
        /// <summary>
        /// TypeText has no explicit arm for Normal. Normal, and any value not listed, falls through
        /// to the label "Normal".
        /// </summary>
        public string EmployeeTypeText => TypeText(EmployeeType);

        /// <summary>Human-readable label for a given employee-type value — e.g. for a grid column formatter or combo display.</summary>
        public static string TypeText(EmployeeType type) => type switch
        {
            EmployeeType.Salesman   => "Salesman",
            EmployeeType.Driver     => "Driver",
            EmployeeType.KitchenStaff => "Kitchen Staff",
            _                       => "Normal",
        };
        public string Note { get; set; }
        /// <summary>
        /// New instances start active, with IsSalesMan false and EmployeeType Normal.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public int UserIdAdd { get; set; }
        public int UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
