namespace ObsaLia.Models.DocumentModels;

/// <summary>Physical custody status.</summary>
public enum DocumentCustodyStatus { InCustody = 1, TemporarilyOut = 2, Released = 3 }

/// <summary>Custody chain event kinds.</summary>
public enum DocumentCustodyMovementType
{
    Received = 1,
    IssuedTemporarily = 2,
    ReturnedToHr = 3,
    /// <summary>
    /// Released is 4 here but 3 in DocumentCustodyStatus, so map between the two by name, not by
    /// casting the number.
    /// </summary>
    Released = 4
}

/// <summary>Expiry bucket of a document.</summary>
public enum DocumentExpiryState { NoExpiry = 0, Valid = 1, Due = 2, Expired = 3, Inactive = 4 }

/// <summary>The four employee document toggles.</summary>
public enum HrFileDocument { Passport = 1, IdCard = 2, LabourCard = 3, Contract = 4 }
