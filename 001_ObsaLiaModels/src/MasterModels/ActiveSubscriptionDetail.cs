/*
 * Summarises one subscription; whether it has expired and how many days are left come from
 * ExpiryDate, Status and today's UTC date.
 */
using System;

namespace ObsaLia.Models.MasterModels;

public class ActiveSubscriptionDetail
{
    public int SubscriptionId { get; set; }
    public string PlanName { get; set; } = string.Empty;
    public DateTime ExpiryDate { get; set; }
    public SubscriptionStatus Status { get; set; }

    public int DaysRemaining
    {
        get
        {
            if (IsExpired) return 0;
            var diff = ExpiryDate.Date - System.DateTime.UtcNow.Date;
            return diff.Days;
        }
    }

    public bool IsExpired
    {
        get
        {
            // Expired once today's UTC date passes ExpiryDate, or at any time the status is not
            // Active.
            return System.DateTime.UtcNow.Date > ExpiryDate.Date || Status != SubscriptionStatus.Active;
        }
    }
}
