/*
 * Describes a project with an optional client, contact details, optional start and end dates, an
 * active flag that defaults to true, a note and audit stamps. For display it can also carry the
 * linked Client object and a separate ClientName string.
 */
using ObsaLia.Models.MasterModels;
using System;

namespace ObsaLia.Models.MasterModels
{
    public class Project
    {
        public int Id { get; set; }
        public required string Name { get; set; }
        public string RegionalName { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Nullable, so a project may have no client. Client and ClientName are set separately from
        /// this id and are not kept in step with it here.
        /// </summary>
        public int? ClientId { get; set; }
        public string ContactPerson { get; set; }
        public string ContactNumber { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool IsActive { get; set; } = true;
        public string Note { get; set; }
        public int UserIdAdd { get; set; }
        public int UserIdModify { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        // ── UI Display helpers ──
        public Client? Client { get; set; }
        public string ClientName { get; set; }

    }
}
