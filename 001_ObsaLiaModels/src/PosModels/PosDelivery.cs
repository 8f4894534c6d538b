namespace ObsaLia.Models.PosModels;

/// <summary>
/// Display names of the delivery statuses.
/// </summary>
public static class PosDeliveryStatuses
{
    /// <summary>
    /// Any status not listed, including Delivered itself, reads as "Delivered".
    /// </summary>
    public static string Name(PosDeliveryStatus s) => s switch
    {
        PosDeliveryStatus.New => "New",
        PosDeliveryStatus.Preparing => "Preparing",
        PosDeliveryStatus.Ready => "Ready",
        PosDeliveryStatus.Out => "Out for delivery",
        _ => "Delivered"
    };
}

/// <summary>
/// One discount applied to an order.
/// </summary>
public class PosOrderDiscount
{
    /// <summary>
    /// Sequence records the order discounts were applied in on one order.
    /// </summary>
    public int Id { get; set; }
    public int OrderId { get; set; }
    public int DiscountId { get; set; }
    public int Sequence { get; set; }
    public decimal Amount { get; set; }
    public int? ApprovedBy { get; set; }
    public int AppliedByUserId { get; set; }

    public string? Name { get; set; }
    /// <summary>
    /// ApproverPin is carried with the row but has no column meaning beside ApprovedBy here.
    /// </summary>
    public string? ApproverPin { get; set; }
}

/// <summary>
/// POST body for applying a check discount — OrderId + DiscountId,
/// optional manager approval.
/// </summary>
public class PosApplyDiscountRequest
{
    public int OrderId { get; set; }
    public int DiscountId { get; set; }
    /// <summary>
    /// Approver fields are optional; both stay null when no manager approval is given.
    /// </summary>
    public int? ApproverUserId { get; set; }
    public string? ApproverPin { get; set; }
}

/// <summary>
/// A delivery board card.
/// </summary>
public class PosDeliveryCard
{
    public int Id { get; set; }
    public int OrderNo { get; set; }
    public PosDeliveryStatus DeliveryStatus { get; set; }
    public PosOrderStatus Status { get; set; }
    public string? CustomerName { get; set; }
    public string? DeliveryPhone { get; set; }
    public string? DeliveryAddress { get; set; }
    public decimal Total { get; set; }
    public DateTime CreatedAt { get; set; }
    public string? LockedByName { get; set; }
    /// <summary>
    /// Paid only once the order is settled; a delivered but unsettled order still shows as unpaid.
    /// </summary>
    public bool IsPaid => Status == PosOrderStatus.Settled;
}

/// <summary>
/// Delivery slip — the order's customer details and lines.
/// </summary>
public class PosDeliverySlip
{
    public string CompanyName { get; set; } = "";
    public string? BranchName { get; set; }
    public int OrderNo { get; set; }
    public string? CustomerName { get; set; }
    public string? DeliveryPhone { get; set; }
    public string? DeliveryAddress { get; set; }
    public string? Note { get; set; }
    public DateTime CreatedAt { get; set; }
    public decimal TotalAmount { get; set; }
    /// <summary>
    /// Set by the caller, not derived here, unlike the card's IsPaid.
    /// </summary>
    public bool IsPaid { get; set; }
    public List<PosReceiptLine> Lines { get; set; } = new();
}

/// <summary>
/// POST body for changing a delivery order's status.
/// </summary>
public class PosDeliveryStatusRequest
{
    public int OrderId { get; set; }
    public PosDeliveryStatus Status { get; set; }
}
