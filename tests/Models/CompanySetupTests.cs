/*
 * Checks the company setup helpers. Role templates are looked up by key. A connection string
 * parser accepts several key spellings and writes one fixed format. Display names fall back to the
 * key or id when a value is unknown.
 */
using ObsaLia.Models;
using ObsaLia.Models.CompanyModels;

namespace ObsaLia.Tests.Models;

public class CompanySetupTests
{
    [Fact]
    public void A_role_template_is_found_by_key_with_merged_rights()
    {
        var accountant = RoleTemplates.Find("accountant");

        Assert.NotNull(accountant);
        Assert.Equal("Accountant", accountant.Name);
        Assert.Equal(RoleRightLevel.Full, accountant.Rights[AppActivity.Invoice]);
        // The admin template key is not returned by Find.
        Assert.Null(RoleTemplates.Find(RoleTemplates.AdminKey));
        // Template keys must be unique, since the distinct count has to equal the full count.
        Assert.Equal(RoleTemplates.All.Count, RoleTemplates.All.Select(t => t.Key).Distinct().Count());
    }

    [Fact]
    public void A_connection_string_is_parsed_and_written_back()
    {
        // Keys come in varied case and spelling (host, Initial Catalog, User Id), the password
        // itself holds '=', and Extra does not appear in the written string.
        var info = DatabaseConnectionInfo.Parse("host=db1; PORT=3307;Initial Catalog=shop;User Id=app;Pwd=a=b;Extra=1");

        Assert.Equal(("db1", 3307, "shop", "app", "a=b"), (info.Server, info.Port, info.Database, info.User, info.Password));
        Assert.Equal("Server=db1;Port=3307;Database=shop;Uid=app;Pwd=a=b;AllowUserVariables=True;", info.ToConnectionString());
        // Parsing the written string and writing it again gives the same text, so the format
        // round-trips.
        Assert.Equal(info.ToConnectionString(), DatabaseConnectionInfo.Parse(info.ToConnectionString()).ToConnectionString());
    }

    [Fact]
    public void An_unfilled_or_odd_connection_string_keeps_the_defaults()
    {
        // When Server is the literal server_name, Database=x is not taken and the database stays
        // empty.
        Assert.Equal("", DatabaseConnectionInfo.Parse("Server=server_name;Database=x").Database);
        // A port that is not a number leaves the default 3306.
        Assert.Equal(3306, DatabaseConnectionInfo.Parse("Server=a;Port=abc").Port);
    }

    [Fact]
    public void Setup_names_fall_back_to_the_key_or_id()
    {
        Assert.Equal("Opening stock", StartingDataKinds.TitleOf(StartingDataKinds.OpeningStock));
        Assert.Equal("assets", StartingDataKinds.TitleOf("assets"));
        Assert.True(StartingDataKinds.IsDated(StartingDataKinds.Customers));
        Assert.False(StartingDataKinds.IsDated(StartingDataKinds.Items));
        Assert.Equal("Credit note", TemplateDocumentTypes.NameOf(29));
        Assert.Equal("Document type 99", TemplateDocumentTypes.NameOf(99));
        Assert.Equal("POS sale", NumberedDocumentTypes.NameOf(30));
        Assert.Equal("Type 99", NumberedDocumentTypes.NameOf(99));
    }
}
