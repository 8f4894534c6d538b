/*
 * Starts a fresh in-process server, signs in, and checks the session's branch, warehouse, base
 * currency and pay mode count.
 */
using ObsaLia.Counter.Services;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Tests.Counter;

public class SignInTests
{
    [Fact]
    public async Task Signing_in_gives_the_session_its_branch_warehouse_and_lists()
    {
        await using var server = await TestServer.StartAsync();
        // With loadData false, these values must come from sign-in alone and not from
        // LoadMasterDataAsync.
        var session = await server.SignInAsync(loadData: false);

        Assert.Equal("Riyadh Olaya", session.Branch?.BranchName);
        Assert.Equal("Olaya Shop", session.Warehouse?.WarehouseName);
        Assert.Equal("SAR", session.BaseCurrency?.CurrencyCode);
        Assert.Equal(2, session.PayModes.Count);
    }
}
