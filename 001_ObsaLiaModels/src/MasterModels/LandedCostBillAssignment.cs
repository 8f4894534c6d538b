/*
 * Links a source expense bill to a target bill, with creator and creation time. It also carries
 * display columns filled from sp_LandedCostAssignment_ListForBill: the source voucher number,
 * vendor, taxable total, amounts already allocated from the source and to this target, and the
 * amount still unallocated.
 */
using System;

namespace ObsaLia.Models.MasterModels
{
    public class LandedCostBillAssignment
    {
        public int  Id                     { get; set; }
        public int  TargetBillId           { get; set; }
        public int  SourceExpenseBillId    { get; set; }
        public int  UserIdAdd              { get; set; }
        public DateTime CreatedAt          { get; set; }

        // ── Display columns from sp_LandedCostAssignment_ListForBill ──
        public string  SourceExpenseBillFullVchNo    { get; set; }
        public string  VendorName                    { get; set; }
        public decimal SourceBillTotalTaxableAmount  { get; set; }
        public decimal AlreadyAllocatedFromThisSource { get; set; }
        public decimal RemainingUnallocated          { get; set; }

        public decimal AlreadyAllocatedToThisTarget  { get; set; }
    }
}
