using ObsaLia.Models.TransModels;
using System.Text.Json;

namespace ObsaLia.Models.CommonModels;

/// <summary>
/// A Books Closing action; the enum is persisted as numeric 1/2/3.
/// </summary>
public enum BooksClosingAction { ClosingDateChanged = 1, UnlockOpened = 2, UnlockClosed = 3 }
