// Stand-in for the company's back-office server (the API the counter bills against), which can't be
// had here. An ASP.NET Core minimal API over an in-memory store seeded from seed.json beside it: it
// answers every URL the counter calls, in the ApiResponse<T> envelope, working each answer out from
// what it holds and is sent. Start it with
//   dotnet run --project stubs/ObsaLiaServer -- --urls http://127.0.0.1:5117
using System.Text.Json;
using System.Text.Json.Serialization;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.NonDBModels;
using ObsaLia.Models.PosModels;
using ObsaLia.Server;

await ServerApp.Create(args).RunAsync();

namespace ObsaLia.Server
{
    public static class ServerApp
    {
        private const string SessionKey = "session";

        public static IResult Ok<T>(T data) => Results.Json(new ApiResponse<T> { Success = true, Data = data });

        /// <summary>A refusal carries no data at all, so it reads as a failure whatever type the caller expects.</summary>
        public static IResult Fail(string message, int status = StatusCodes.Status400BadRequest) =>
            Results.Json(new ApiResponse<object> { Success = false, Message = message }, FailureJson, statusCode: status);

        private static readonly JsonSerializerOptions FailureJson = new(JsonSerializerDefaults.Web) { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };

        private static IResult Answer<T>((T? Data, string? Error) answer) => answer.Error is null ? Ok(answer.Data) : Fail(answer.Error);

        private static Session Session(HttpContext http) => (Session)http.Items[SessionKey]!;

        /// <summary>The server on the addresses in <paramref name="args"/> (--urls), with a fresh store from the seed file.</summary>
        public static WebApplication Create(string[] args, string? seedFile = null)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            var app = builder.Build();
            var store = Store.Load(seedFile ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));

            // One request at a time: the store is plain in-memory lists.
            var gate = new SemaphoreSlim(1);
            app.Use(async (http, next) =>
            {
                await gate.WaitAsync();
                try { await next(http); }
                finally { gate.Release(); }
            });

            // ---- Sign-in, and the calls of a PC paired for PIN sign-in ----
            app.MapPost("api/company/counter-login", (TenantLoginData request) =>
            {
                if (string.IsNullOrWhiteSpace(request.UserEmail) || string.IsNullOrEmpty(request.UserPassword))
                    return Fail("Enter your email and password.");
                var user = store.Data.Users.FirstOrDefault(u => string.Equals(u.Email, request.UserEmail.Trim(), StringComparison.OrdinalIgnoreCase));
                return user is null || user.Password != request.UserPassword
                    ? Fail("The email or password is not correct.")
                    : Ok(store.SignIn(user));
            });

            var device = app.MapGroup("api/company/counter").AddEndpointFilter(async (context, next) =>
            {
                var headers = context.HttpContext.Request.Headers;
                var paired = store.FindDevice(headers["X-Company-Id"], headers["X-Company-Secret"], headers["X-Counter-Device"]);
                if (paired is null) return Fail("This PC is no longer set up for PIN sign-in.", StatusCodes.Status403Forbidden);
                context.HttpContext.Items[SessionKey] = paired;
                return await next(context);
            });
            device.MapGet("device-info", (HttpContext http) => Ok(store.DeviceInfo((Device)http.Items[SessionKey]!)));
            device.MapPost("pin-login", (PosPinLoginRequest request, HttpContext http) => Answer(store.PinSignIn((Device)http.Items[SessionKey]!, request)));

            // ---- Everything else needs a signed-in user ----
            var api = app.MapGroup("api").AddEndpointFilter(async (context, next) =>
            {
                var headers = context.HttpContext.Request.Headers;
                var session = store.FindSession(headers["X-Company-Id"], headers["X-Company-Secret"], headers["X-User-Token"]);
                if (session is null) return Fail("Your sign-in has ended. Please sign in again.", StatusCodes.Status401Unauthorized);
                context.HttpContext.Items[SessionKey] = session;
                return await next(context);
            });

            api.MapPost("company/tenant-logout", (HttpContext http) => { store.SignOut(Session(http)); return Ok(true); });
            api.MapPost("counter/pair", (CounterPairRequest request, HttpContext http) => Answer(store.Pair(Session(http), request)));
            api.MapPost("counter/unpair", (CounterPairRequest request) => Ok(store.Unpair(request.ReplaceToken)));
            api.MapGet("counter/my-pin", (HttpContext http) => Ok(!string.IsNullOrEmpty(store.User(Session(http).UserId)!.Pin)));
            api.MapPost("counter/my-pin", (CounterSetPinRequest request, HttpContext http) => Answer(store.SetPin(Session(http), request)));

            // ---- Master data ----
            api.MapGet("counter/bootstrap", (int branchId, int warehouseId, HttpContext http) => Answer(store.Bootstrap(Session(http), branchId, warehouseId)));
            api.MapGet("counter/stock", (int branchId, int warehouseId, HttpContext http) => Answer(store.Stock(Session(http), branchId, warehouseId)));
            api.MapGet("client/{id:int}", (int id) => store.Customer(id) is { } customer ? Ok(customer) : Fail("The customer is not found.", StatusCodes.Status404NotFound));
            api.MapGet("client/search-customer", (string? searchQuery, int? limit) => Ok(store.SearchCustomers(searchQuery, limit ?? 100)));
            api.MapGet("vouchertemplate/{vchTypeId:int}/templates", (int vchTypeId) => Ok(store.Data.VoucherTemplates.Where(t => t.VchTypeId == vchTypeId).ToList()));

            // ---- Sales, estimates, returns and item information ----
            api.MapPost("counter/invoice", (CounterInvoiceRequest request, HttpContext http) => Answer(store.PostInvoice(Session(http), request)));
            api.MapPost("counter/estimate", (CounterEstimateRequest request, HttpContext http) => Answer(store.PostEstimate(Session(http), request)));
            api.MapGet("counter/my-invoices", (DateTime date, int branchId, bool? mineOnly, HttpContext http) =>
                Ok(store.MyInvoices(Session(http), date, branchId, mineOnly == true)));
            api.MapGet("counter/return-source", (int branchId, int? invoiceId, string? search, HttpContext http) =>
                Answer(store.ReturnSource(Session(http), branchId, invoiceId, search)));
            api.MapPost("counter/return", (CounterReturnRequest request, HttpContext http) => Answer(store.PostReturn(Session(http), request)));
            api.MapGet("counter/item-history", (int itemId, int? customerId, int? limit, HttpContext http) =>
                Ok(store.ItemHistory(Session(http), itemId, customerId ?? 0, limit ?? 20)));
            api.MapGet("counter/item-stock", (int itemId, HttpContext http) => Ok(store.ItemStock(Session(http), itemId)));

            // ---- Printing and reports ----
            api.MapPost("counter/invoice/{id:int}/einvoice", (int id, HttpContext http) => Answer(store.EInvoice(Session(http), id)));
            api.MapGet("counter/{kind}/{id:int}/print-data", (string kind, int id, HttpContext http) => Answer(store.PrintData(Session(http), kind, id)));
            api.MapGet("{kind}/{id:int}/preview-html", (string kind, int id, HttpContext http) => Answer(store.PreviewHtml(Session(http), kind, id)));
            api.MapPost("counter/report/{name}", (string name, CounterReportRequest request, HttpContext http) => Answer(store.Report(Session(http), name, request)));
            return app;
        }
    }
}
