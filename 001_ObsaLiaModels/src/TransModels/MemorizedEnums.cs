/*
 * Enums for memorized documents: their document type, repeat frequency and the outcome of a run.
 */
namespace ObsaLia.Models.TransModels;

public enum MemorizedDocType { Invoice = 1, Bill = 2, JournalVoucher = 3, Expense = 4 }

public enum MemorizedFrequency { Daily = 1, Weekly = 2, Monthly = 3, Quarterly = 4, Yearly = 5 }

public enum MemorizedRunStatus { Posted = 1, Skipped = 2 }
