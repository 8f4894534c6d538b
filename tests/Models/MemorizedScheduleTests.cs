/*
 * Checks how the dates of a scheduled memorized transaction are worked out. This covers listing
 * upcoming dates, finding the next date after or the first date on or after a day, and counting
 * due dates. It also covers clamping a day past a month's end, stopping at an occurrence cap or
 * end date, skipping periods for intervals above one, and describing the schedule in words.
 */
using ObsaLia.Models.TransModels;

namespace ObsaLia.Tests.Models;

public class MemorizedScheduleTests
{
    /// <summary>
    /// Builds a scheduled transaction; every sets IntervalCount, where the default 1 means each
    /// period.
    /// </summary>
    private static MemorizedTransaction Scheduled(MemorizedFrequency f, DateTime start, int every = 1) =>
        new() { IsScheduled = true, Frequency = f, StartDate = start, IntervalCount = every };

    [Fact]
    public void Preview_lists_the_next_occurrences_of_a_monthly_schedule()
    {
        var t = Scheduled(MemorizedFrequency.Monthly, new DateTime(2026, 1, 10));

        // Starting the preview on 1 January, before the 10 January start, the list begins at the
        // start date itself.
        var dates = MemorizedSchedule.Preview(t, new DateTime(2026, 1, 1), 3);

        Assert.Equal([new DateTime(2026, 1, 10), new DateTime(2026, 2, 10), new DateTime(2026, 3, 10)], dates);
    }

    [Fact]
    public void A_day_past_the_month_end_falls_on_the_last_day()
    {
        var t = Scheduled(MemorizedFrequency.Monthly, new DateTime(2026, 1, 31));

        // A monthly schedule from 31 January lands on 28 February in 2026 and on 29 February in
        // the leap year 2028.
        Assert.Equal(new DateTime(2026, 2, 28), MemorizedSchedule.NextAfter(t, new DateTime(2026, 1, 31)));
        Assert.Equal(new DateTime(2028, 2, 29), MemorizedSchedule.FirstOnOrAfter(t, new DateTime(2028, 2, 1)));
    }

    [Fact]
    public void The_occurrence_cap_and_the_end_date_stop_the_schedule()
    {
        var capped = Scheduled(MemorizedFrequency.Daily, new DateTime(2026, 5, 1));
        capped.MaxOccurrences = 3;
        // Ten dates are asked for, but the cap of three limits the list.
        Assert.Equal(3, MemorizedSchedule.Preview(capped, new DateTime(2026, 5, 1), 10).Count);
        capped.OccurrencesDone = 3;
        // Once OccurrencesDone reaches MaxOccurrences, no further date is found.
        Assert.Null(MemorizedSchedule.FirstOnOrAfter(capped, new DateTime(2026, 5, 1)));

        var ending = Scheduled(MemorizedFrequency.Weekly, new DateTime(2026, 5, 4));
        ending.EndDate = new DateTime(2026, 5, 18);
        // Weekly from 4 May runs 11 May and then 18 May. The 18 May date equals EndDate and is
        // still returned, so the end date is inclusive, and nothing follows it.
        Assert.Equal(new DateTime(2026, 5, 18), MemorizedSchedule.FirstOnOrAfter(ending, new DateTime(2026, 5, 12)));
        Assert.Null(MemorizedSchedule.NextAfter(ending, new DateTime(2026, 5, 18)));
    }

    [Fact]
    public void Every_n_periods_skips_the_periods_between()
    {
        var daily = Scheduled(MemorizedFrequency.Daily, new DateTime(2026, 1, 1), every: 3);
        // Every three days from 1 January gives 4 January and then 7 January, so the first date on
        // or after 5 January is 7 January.
        Assert.Equal(new DateTime(2026, 1, 7), MemorizedSchedule.FirstOnOrAfter(daily, new DateTime(2026, 1, 5)));

        var quarterly = Scheduled(MemorizedFrequency.Quarterly, new DateTime(2026, 1, 15), every: 2);
        // Two quarters after 15 January is six months on, which is 15 July.
        Assert.Equal(new DateTime(2026, 7, 15), MemorizedSchedule.NextAfter(quarterly, new DateTime(2026, 1, 15)));

        var weekly = Scheduled(MemorizedFrequency.Weekly, new DateTime(2026, 5, 4), every: 2);
        weekly.NextDueDate = new DateTime(2026, 5, 4);
        // Every two weeks from the 4 May due date, both 4 May and 18 May fall on or before 20 May,
        // so two are due.
        Assert.Equal(2, MemorizedSchedule.CountDue(weekly, new DateTime(2026, 5, 20)));
    }

    [Fact]
    public void Describe_reads_the_schedule_back()
    {
        var t = Scheduled(MemorizedFrequency.Monthly, new DateTime(2026, 1, 31), every: 2);
        t.DayOfMonth = 31;
        t.MaxOccurrences = 6;

        // DayOfMonth 31 is read back as the last day.
        Assert.Equal("Every 2 months on the last day, 6 times", MemorizedSchedule.Describe(t));
        Assert.Equal("Not scheduled", MemorizedSchedule.Describe(new MemorizedTransaction()));
    }
}
