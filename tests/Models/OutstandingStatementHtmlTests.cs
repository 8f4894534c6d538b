/*
 * Checks the HTML built for outstanding statements. Party mode prints one document per party with
 * credits netted from the total. Group mode prints one document per group, listing its members.
 * The title differs for receivables and payables, and party and company names are HTML-encoded.
 */
using ObsaLia.Models.ReportModels;

namespace ObsaLia.Tests.Models;

public class OutstandingStatementHtmlTests
{
    /// <summary>
    /// Credit rows get a Credit Note type and keep their negative balance, while Amount is always
    /// the absolute value; rows fall in group 1 unless told otherwise.
    /// </summary>
    private static OutstandingStatementRow Row(int party, string name, decimal balance, bool credit = false, int group = 1) => new()
    {
        PartyId = party, PartyName = name, GroupId = group, GroupName = "Retail <A>", Balance = balance, Amount = Math.Abs(balance),
        IsCredit = credit, DocType = credit ? "Credit Note" : "Invoice", FullVchNo = "INV-" + party, RefNumber = "",
    };

    /// <summary>
    /// Counts occurrences by splitting on the text: n occurrences give n+1 pieces.
    /// </summary>
    private static int Count(string html, string part) => html.Split(part).Length - 1;

    [Fact]
    public void Party_mode_prints_one_statement_per_party_net_of_credits()
    {
        var html = OutstandingStatementHtml.Build(
            [Row(1, "Ali", 500m), Row(1, "Ali", -100m, credit: true), Row(2, "Sara", 50m)],
            new OutstandingStatementPrintOptions { CurrencyCode = "SAR", FallbackCompanyName = "Shop" });

        Assert.Equal(2, Count(html, "<div class=\"doc\">"));
        Assert.Contains("Statement of Outstanding Invoices", html);
        // Ali's 500 less the 100 credit gives 400.00, prefixed by the currency code.
        Assert.Contains("SAR 400.00", html);
        Assert.Contains("Less: Unused Credits and Advances", html);
    }

    [Fact]
    public void Group_mode_prints_one_statement_per_group_with_its_members()
    {
        var html = OutstandingStatementHtml.Build(
            [Row(1, "Ali", 10m), Row(2, "Sara", 20m), Row(3, "Omar", 5m, group: 2)],
            new OutstandingStatementPrintOptions { GroupMode = true, IsPayables = true });

        // Groups 1 and 2 give two documents, and group 1 holds Ali and Sara, hence the 2
        // account(s) text.
        Assert.Equal(2, Count(html, "<div class=\"doc\">"));
        Assert.Contains("2 account(s)", html);
        // IsPayables switches the title from Invoices to Bills.
        Assert.Contains("Statement of Outstanding Bills", html);
    }

    [Fact]
    public void Party_and_company_text_is_html_encoded()
    {
        var row = Row(1, "<script>x</script>", 1m);
        var html = OutstandingStatementHtml.Build([row], new OutstandingStatementPrintOptions { FallbackCompanyName = "A & B" });

        Assert.DoesNotContain("<script>", html);
        Assert.Contains("&lt;script&gt;x&lt;/script&gt;", html);
        // The fallback company name is encoded as well as the party name.
        Assert.Contains("A &amp; B", html);
    }
}
