/*
 * Maps a document record's status and days to expiry onto an expiry state. It also maps an owner
 * type onto an attachment reference type, an activity and display text. Unlisted owner types fall
 * back to the company variants.
 */
using ObsaLia.Models.CommonModels;

namespace ObsaLia.Models.DocumentModels;

public static class DocumentExpiry
{
    /// <summary>
    /// Checks run in order, so a non-active record is Inactive even when it has expired. With
    /// alertDays 30: daysLeft -1 is Expired, 0 and 30 are Due, 31 is Valid, and null is NoExpiry.
    /// </summary>
    public static DocumentExpiryState StateOf(DocumentRecordStatus status, int? daysLeft, int alertDays)
    {
        if (status != DocumentRecordStatus.Active) return DocumentExpiryState.Inactive;
        if (daysLeft == null) return DocumentExpiryState.NoExpiry;
        if (daysLeft < 0) return DocumentExpiryState.Expired;
        if (daysLeft <= alertDays) return DocumentExpiryState.Due;
        return DocumentExpiryState.Valid;
    }

    public static string AttachmentRefType(DocumentOwnerType owner) => owner switch
    {
        DocumentOwnerType.Employee => "EmployeeDocument",
        DocumentOwnerType.FixedAsset => "AssetDocument",
        DocumentOwnerType.Other => "OtherDocument",
        _ => "CompanyDocument"
    };

    /// <summary>
    /// Other owners fall through to the company-documents activity here, although AttachmentRefType
    /// gives them their own type.
    /// </summary>
    public static AppActivity ActivityOf(DocumentOwnerType owner) => owner switch
    {
        DocumentOwnerType.Employee => AppActivity.Employee,
        DocumentOwnerType.FixedAsset => AppActivity.FixedAsset,
        _ => AppActivity.CompanyDocuments
    };

    public static string OwnerTypeText(DocumentOwnerType owner) => owner switch
    {
        DocumentOwnerType.Employee => "Employee",
        DocumentOwnerType.FixedAsset => "Fixed Asset",
        DocumentOwnerType.Other => "Other",
        _ => "Company"
    };
}
