/*
 * Checks the document custody rules: which moves each custody status allows and which status each
 * move leads to. It also checks how a record status and the days left map to an expiry state.
 * Finally, it checks how a document's owner type picks its attachment reference type, activity and
 * label.
 */
using ObsaLia.Models;
using ObsaLia.Models.DocumentModels;

namespace ObsaLia.Tests.Models;

public class DocumentRulesTests
{
    [Fact]
    public void A_document_goes_out_comes_back_and_is_released_once()
    {
        var status = DocumentCustodyStatus.InCustody;
        foreach (var move in new[] { DocumentCustodyMovementType.IssuedTemporarily, DocumentCustodyMovementType.ReturnedToHr, DocumentCustodyMovementType.Released })
        {
            // Each move is checked against the current status first, then StatusAfter, which takes
            // only the move, gives the next status.
            Assert.True(DocumentCustodyText.Allowed(status, move));
            status = DocumentCustodyText.StatusAfter(move);
        }
        // Released ends the cycle; releasing again is refused in the next test.
        Assert.Equal(DocumentCustodyStatus.Released, status);
    }

    /// <summary>
    /// Each row pairs a status with a move it does not allow, such as returning a document that
    /// never left or receiving one already in custody.
    /// </summary>
    [Theory]
    [InlineData(DocumentCustodyStatus.InCustody, DocumentCustodyMovementType.ReturnedToHr)]
    [InlineData(DocumentCustodyStatus.TemporarilyOut, DocumentCustodyMovementType.IssuedTemporarily)]
    [InlineData(DocumentCustodyStatus.Released, DocumentCustodyMovementType.Released)]
    [InlineData(DocumentCustodyStatus.InCustody, DocumentCustodyMovementType.Received)]
    public void Moves_that_do_not_fit_the_custody_status_are_refused(DocumentCustodyStatus current, DocumentCustodyMovementType move) =>
        Assert.False(DocumentCustodyText.Allowed(current, move));

    /// <summary>
    /// With a 30-day window, a non-active status gives Inactive whatever the days. Null days gives
    /// NoExpiry, negative days gives Expired, and 0 through 30 gives Due, so the window bound is
    /// inclusive. Day 31 is Valid.
    /// </summary>
    [Theory]
    [InlineData(DocumentRecordStatus.Renewed, -5, DocumentExpiryState.Inactive)]
    [InlineData(DocumentRecordStatus.Active, null, DocumentExpiryState.NoExpiry)]
    [InlineData(DocumentRecordStatus.Active, -1, DocumentExpiryState.Expired)]
    [InlineData(DocumentRecordStatus.Active, 0, DocumentExpiryState.Due)]
    [InlineData(DocumentRecordStatus.Active, 30, DocumentExpiryState.Due)]
    [InlineData(DocumentRecordStatus.Active, 31, DocumentExpiryState.Valid)]
    public void The_expiry_state_follows_status_and_days_left(DocumentRecordStatus status, int? daysLeft, DocumentExpiryState expected) =>
        Assert.Equal(expected, DocumentExpiry.StateOf(status, daysLeft, 30));

    [Fact]
    public void The_owner_decides_where_a_document_is_filed()
    {
        Assert.Equal("EmployeeDocument", DocumentExpiry.AttachmentRefType(DocumentOwnerType.Employee));
        Assert.Equal(AppActivity.CompanyDocuments, DocumentExpiry.ActivityOf(DocumentOwnerType.Other));
        // The FixedAsset owner type is shown with a space.
        Assert.Equal("Fixed Asset", DocumentExpiry.OwnerTypeText(DocumentOwnerType.FixedAsset));
    }
}
