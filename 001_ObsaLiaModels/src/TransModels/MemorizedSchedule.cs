using System;
using System.Collections.Generic;
using ObsaLia.Models.TransModels;

namespace ObsaLia.Models.TransModels;

/// <summary>
/// Pure date math / state advancement for a memorized transaction's schedule. Subtracting a whole
/// number of days between two dates is DST-safe (no wall-clock arithmetic), and every boundary is
/// explicitly date-normalised so a previously saved non-midnight DateTime can't shift results.
/// </summary>
public static class MemorizedSchedule
{
    /// <summary>Upper bound shared with the UI's numeric ranges for "Every N …".</summary>
    public const int MaxIntervalCount = 99;

    /// <summary>
    /// Months advanced per interval unit; Daily and Weekly map to 0 and never reach the month
    /// branch that multiplies by this.
    /// </summary>
    private static int MonthStep(MemorizedFrequency f) => f switch
    {
        MemorizedFrequency.Monthly => 1,
        MemorizedFrequency.Quarterly => 3,
        MemorizedFrequency.Yearly => 12,
        _ => 0,
    };

    // clamp day-of-month into the month, as a valid calendar date
    private static DateTime OnDay(DateTime monthStart, int day) =>
        monthStart.AddDays(Math.Min(Math.Clamp(day, 1, 31), DateTime.DaysInMonth(monthStart.Year, monthStart.Month)) - 1);

    /// <summary>The first scheduled date on-or-after <paramref name="from"/>, honouring Start/End and
    /// the occurrence cap — i.e. the account's NextDueDate for a freshly-dated template. Null if
    /// unscheduled or nothing falls in range.</summary>
    public static DateTime? FirstOnOrAfter(MemorizedTransaction t, DateTime from)
    {
        // A schedule needs both a frequency and a start date; either missing means no due date at
        // all.
        if (!t.IsScheduled || t.Frequency == null || t.StartDate == null)
            return null;
        // A spent occurrence cap ends the schedule regardless of dates.
        if (t.MaxOccurrences != null && t.OccurrencesDone >= t.MaxOccurrences)
            return null;

        DateTime start = t.StartDate.Value.Date;
        // Dates before the start are moved up to it, so the start date is always the earliest
        // result.
        from = from.Date < start ? start : from.Date;
        // Interval is kept within 1..99, so a stored 0 cannot divide by zero below.
        int n = Math.Clamp(t.IntervalCount, 1, MaxIntervalCount);
        DateTime next;

        switch (t.Frequency)
        {
            case MemorizedFrequency.Daily:
            {
                // Rounds up to the next whole period: start 1 Jan, every 3 days, from 5 Jan gives
                // 4/3 rounded up to 2, so 7 Jan.
                int k = (int)Math.Ceiling((from - start).TotalDays / n);
                next = start.AddDays(k * n);
                break;
            }
            case MemorizedFrequency.Weekly:
            {
                // With no weekday chosen the start date's own weekday is used; out-of-range values
                // are clamped to Sunday..Saturday.
                int dow = Math.Clamp(t.DayOfWeek ?? (int)start.DayOfWeek, 0, (int)DayOfWeek.Saturday);
                // Adding 7 before the modulo keeps the offset at 0..6 when the target weekday
                // falls earlier in the week than the start.
                DateTime a = start.AddDays(((dow - (int)start.DayOfWeek) + 7) % 7);   // first occurrence on/after start
                int period = 7 * n;
                // When from is on or before the first occurrence, that occurrence is itself the
                // answer.
                int k = from <= a ? 0 : (int)Math.Ceiling((from - a).TotalDays / period);
                next = a.AddDays(k * period);
                break;
            }
            default:                                  // Monthly / Quarterly / Yearly
            {
                int period = MonthStep(t.Frequency.Value) * n;
                // Periods count from the first of the start month so AddMonths never meets a day
                // the target month lacks.
                DateTime anchor = new(start.Year, start.Month, 1);
                // start one period early; the loop below steps forward to `from`
                int k = Math.Max(0, (((from.Year - start.Year) * 12) + from.Month - start.Month) / period - 1);
                DateTime m = anchor.AddMonths(k * period);
                // A requested day past the month's end becomes the last day, so 31 in February
                // gives 28 or 29.
                next = OnDay(m, t.DayOfMonth ?? start.Day);
                while (next < from)
                {
                    k++;
                    m = anchor.AddMonths(k * period);
                    next = OnDay(m, t.DayOfMonth ?? start.Day);
                }
                break;
            }
        }

        // The end date is inclusive; a date after it ends the schedule.
        if (t.EndDate != null && next > t.EndDate.Value.Date)
            return null;
        return next;
    }

    /// <summary>The next scheduled date strictly after <paramref name="current"/>, or null when the
    /// occurrence cap is reached or the date range is exhausted. Call it BEFORE bumping
    /// OccurrencesDone for the record just saved.</summary>
    public static DateTime? NextAfter(MemorizedTransaction t, DateTime current)
    {
        // The +1 counts the record just saved, which is why this must run before OccurrencesDone
        // is incremented.
        if (t.MaxOccurrences != null && t.OccurrencesDone + 1 >= t.MaxOccurrences)
            return null;

        // Works on a copy so the caller's transaction is never changed.
        var m = Copy(t);
        // The cap was already checked above, so zeroing the counter stops FirstOnOrAfter from
        // rejecting it a second time.
        m.OccurrencesDone = 0;   // the "done" counter is applied here deliberately, see above
        // The day after current makes the result strictly later.
        return FirstOnOrAfter(m, current.Date.AddDays(1));
    }

    /// <summary>How many occurrences are due at or before <paramref name="asOf"/> under the
    /// current schedule (capped) — powers the startup "post N transactions?" prompt.</summary>
    public static int CountDue(MemorizedTransaction t, DateTime asOf, int cap = MaxIntervalCount)
    {
        // Nothing is due when there is no next date or it lies after asOf.
        if (t.NextDueDate == null || t.NextDueDate.Value.Date > asOf.Date)
            return 0;

        var mock = Copy(t);
        int n = 0;
        DateTime? d = t.NextDueDate.Value.Date;
        // The cap limits the count even for a daily schedule that is far behind.
        while (d != null && d.Value <= asOf.Date && n < cap)
        {
            n++;
            d = NextAfter(mock, d.Value);
            // Incremented after NextAfter, matching its rule that the counter excludes the
            // occurrence being passed.
            mock.OccurrencesDone++;
        }
        return n;
    }

    /// <summary>Up to <paramref name="count"/> upcoming occurrences starting at or after
    /// <paramref name="from"/>, for the schedule dialog's preview list.</summary>
    public static List<DateTime> Preview(MemorizedTransaction t, DateTime from, int count)
    {
        // A count of 0 or less returns an empty list.
        var list = new List<DateTime>();
        var mock = Copy(t);
        DateTime? d = FirstOnOrAfter(mock, from);
        while (d != null && list.Count < count)
        {
            list.Add(d.Value);
            d = NextAfter(mock, d.Value);
            mock.OccurrencesDone++;
        }
        return list;
    }

    /// <summary>Human-readable summary including the range/occurrence bounds. English by default;
    /// a caller that wants a localized sentence passes its own formatter.</summary>
    public static string Describe(MemorizedTransaction t)
        => Describe(t, static (format, args) => string.Format(format, args));

    /// <summary>
    /// tr is given each English format with its arguments, and also whole phrases and weekday names
    /// with no arguments, so each of those can be translated.
    /// </summary>
    public static string Describe(MemorizedTransaction t, Func<string, object[], string> tr)
    {
        if (!t.IsScheduled || t.Frequency == null)
            return tr("Not scheduled", Array.Empty<object>());

        // Values below 1 read as 1; unlike the scheduler, there is no upper clamp here.
        int n = Math.Max(1, t.IntervalCount);
        bool single = n == 1;
        // No day set reads as the start date's day, as the scheduler uses it; 31 and over is shown
        // as the last day, matching the month-end clamp in OnDay.
        int? day = t.DayOfMonth ?? t.StartDate?.Day;
        string onEom = day is null or >= 31 ? tr("the last day", Array.Empty<object>()) : tr("day {0}", new object[] { day! });

        string s = t.Frequency switch
        {
            MemorizedFrequency.Daily => tr(single ? "Every day" : "Every {0} days", new object[] { n }),
            MemorizedFrequency.Weekly => tr(single ? "Every week on {1}" : "Every {0} weeks on {1}", new object[]
            {
                n,
                tr(((DayOfWeek)Math.Clamp(t.DayOfWeek ?? (int)(t.StartDate?.DayOfWeek ?? 0), 0, 6)).ToString(), Array.Empty<object>()),
            }),
            MemorizedFrequency.Monthly => tr(single ? "Every month on {1}" : "Every {0} months on {1}", new object[] { n, onEom }),
            MemorizedFrequency.Quarterly => tr(single ? "Every quarter on {1}" : "Every {0} quarters on {1}", new object[] { n, onEom }),
            MemorizedFrequency.Yearly => tr(single ? "Every year on {1} {2:MMM}" : "Every {0} years on {1} {2:MMM}", new object[] { n, onEom, t.StartDate }),
            _ => "",
        };

        if (t.EndDate != null)
            s += tr(", until {0:dd/MM/yyyy}", new object[] { t.EndDate });
        if (t.MaxOccurrences != null)
            s += tr(", {0} times", new object[] { t.MaxOccurrences });
        return s;
    }

    // POCO field copy — MemorizedTransaction is a plain POCO with no clone support.
    private static MemorizedTransaction Copy(MemorizedTransaction t) => new()
    {
        IsScheduled = t.IsScheduled,
        Frequency = t.Frequency,
        IntervalCount = t.IntervalCount,
        DayOfWeek = t.DayOfWeek,
        DayOfMonth = t.DayOfMonth,
        StartDate = t.StartDate,
        EndDate = t.EndDate,
        MaxOccurrences = t.MaxOccurrences,
        OccurrencesDone = t.OccurrencesDone,
        NextDueDate = t.NextDueDate,
    };
}
