/*
 * Starts the server application inside the test process and reads back the address it bound to. It
 * then drives that server the way the counter client does: a sign-in call builds a CounterSession,
 * and a sale is rung up in a SalesViewModel and posted. Tests call StartAsync first, get a session
 * from SignInAsync and pass that session to SellAsync. Disposing the instance stops the app.
 */
extern alias server;

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using ObsaLia.Counter.Services;
using ObsaLia.Counter.ViewModels;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.NonDBModels;
using server::ObsaLia.Server;

namespace ObsaLia.Tests.Counter;

/// <summary>The server stand-in started in-process on a free port of 127.0.0.1, with a fresh store.</summary>
public sealed class TestServer : IAsyncDisposable
{
    private readonly WebApplication _app;
    public string Url { get; }

    private TestServer(WebApplication app, string url) => (_app, Url) = (app, url);

    public static async Task<TestServer> StartAsync()
    {
        // Port 0 lets the operating system pick a free port, which is why the real address has to
        // be read back after StartAsync.
        var app = ServerApp.Create(["--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning"]);
        await app.StartAsync();
        // The server addresses feature only holds the bound URL once the app has started, and the
        // first address is used as the base URL.
        var url = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
        return new TestServer(app, url);
    }

    /// <summary>Signs in as LoginWindow does and sets the counter up on branch 1, warehouse 1, walk-in customer 1.</summary>
    public async Task<CounterSession> SignInAsync(string email = "sara@alwaha.test", string password = "counter-1", bool loadData = true)
    {
        var api = new ApiClient(Url);
        var login = await api.PostAsync<TenantLoginData>("api/company/counter-login", new TenantLoginData { UserEmail = email, UserPassword = password });
        // The server's message becomes the failure text, so a rejected sign-in shows its reason.
        Assert.True(login!.Success, login.Message);
        api.SetSession(login.Data);
        var session = new CounterSession(new ClientSettings { ApiBaseUrl = api.BaseUrl, CompanyId = 1, BranchId = 1, WarehouseId = 1, WalkInCustomerId = 1 }, api, login.Data!);
        // A non-null result from LoadMasterDataAsync fails the test, so null is treated as
        // success.
        if (loadData) Assert.Null(await session.LoadMasterDataAsync());
        return session;
    }

    /// <summary>Rings up and posts a sale as MainWindow does.</summary>
    public static async Task<(CounterPostResult Posted, SalesViewModel Sale)> SellAsync(CounterSession session, int customerId, params (string Code, decimal Qty)[] lines)
    {
        var sale = new SalesViewModel(session);
        sale.SetCustomer(session.CustomersById[customerId]);
        // FindExact must find each code; the null-forgiving Value throws otherwise. Its Item and
        // UnitId go to AddItem with the given quantity.
        foreach (var (code, qty) in lines) sale.AddItem(session.FindExact(code)!.Value.Item, session.FindExact(code)!.Value.UnitId, qty);
        var posted = await session.Api.PostAsync<CounterPostResult>("api/counter/invoice", sale.BuildRequest());
        Assert.True(posted!.Success, posted.Message);
        // The view model is returned with the posted result so callers can inspect the lines that
        // were sent.
        return (posted.Data!, sale);
    }

    public async ValueTask DisposeAsync() => await _app.DisposeAsync();
}
