using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using ObsaLia.Models.CounterModels;
using ObsaLia.Models.NonDBModels;

namespace ObsaLia.Counter.Services;

/// <summary>
/// "/api/" client for the counter. Sends the logged-in tenant's company id +
/// secret code in the same headers the web client uses.
/// </summary>
public class ApiClient
{
    private readonly HttpClient _http;

    public static readonly JsonSerializerOptions Json = new() { PropertyNameCaseInsensitive = true };

    /// <summary>Raised when the server rejects the session (401) - sign in again.</summary>
    public event Action? SessionExpired;

    public ApiClient(string baseUrl)
    {
        // Without the trailing slash, relative urls would replace the last segment of the base
        // path instead of appending to it.
        if (!baseUrl.EndsWith('/')) baseUrl += "/";
        _http = new HttpClient { BaseAddress = new Uri(baseUrl), Timeout = TimeSpan.FromSeconds(90) };
    }

    public string BaseUrl => _http.BaseAddress!.ToString();

    public void SetSession(TenantLoginData? login)
    {
        var headers = _http.DefaultRequestHeaders;
        // Cleared first so a re-login or a sign-out (null) never leaves the previous tenant's
        // headers behind.
        headers.Remove("X-Company-Id");
        headers.Remove("X-Company-Secret");
        headers.Remove("X-User-Token");
        if (login is null) return;
        headers.Add("X-Company-Id", login.CompanyId.ToString());
        headers.Add("X-Company-Secret", login.SecretCode);
        headers.Add("X-User-Token", login.AccessToken);
    }

    public Task<ApiResponse<T>?> GetAsync<T>(string url, CancellationToken token = default)
        => SendAsync<T>(() => _http.GetAsync(url, token), token);

    public Task<ApiResponse<T>?> PostAsync<T>(string url, object? body = null, CancellationToken token = default)
        => SendAsync<T>(() => _http.PostAsJsonAsync(url, body, Json, token), token);

    /// <summary>
    /// A counter action under the machine's own device header instead of the
    /// session's user token. <paramref name="device"/> is the (Company, Secret,
    /// ActAsUser) triple off the session settings.
    /// </summary>
    public Task<ApiResponse<T>?> SendAsDeviceAsync<T>(HttpMethod method, string url,
        (int Company, string Secret, string ActAsUser) device, object? body = null)
        => SendAsync<T>(() =>
        {
            // The headers go on this message only, so the session's default X-User-Token is still
            // sent alongside the device header.
            var request = new HttpRequestMessage(method, url);
            request.Headers.Add("X-Company-Id", device.Company.ToString());
            request.Headers.Add("X-Company-Secret", device.Secret);
            request.Headers.Add("X-Counter-Device", device.ActAsUser);
            if (body is not null)
                request.Content = JsonContent.Create(body, options: Json);
            return _http.SendAsync(request);
        }, default);

    private async Task<ApiResponse<T>?> SendAsync<T>(Func<Task<HttpResponseMessage>> call, CancellationToken token)
    {
        HttpResponseMessage response;
        try { response = await call(); }
        catch (TaskCanceledException) when (!token.IsCancellationRequested)
        {
            return Fail<T>("The server did not answer in time. Check the internet connection and try again.", isNetwork: true);
        }
        catch (HttpRequestException ex)
        {
            return Fail<T>($"Cannot reach the Fiscal server ({ex.Message}). Check the internet connection and try again.", isNetwork: true);
        }

        using (response)
        {
            ApiResponse<T>? body = null;
            // Error responses are read too, because the server may explain the failure in the same
            // envelope.
            try { body = await response.Content.ReadFromJsonAsync<ApiResponse<T>>(Json, token); }
            catch { /* not JSON - fall through to the status-based error */ }

            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                // Fires on every 401 before the body is used, so listeners can prompt a fresh
                // sign-in even when the server sent a message.
                SessionExpired?.Invoke();
                return body ?? Fail<T>("Your sign-in has ended. Please sign in again.");
            }

            // Any parsed envelope wins over the status code, including non-2xx ones.
            if (body is not null) return body;
            var failure = Fail<T>($"The server returned {(int)response.StatusCode} {response.ReasonPhrase}.");
            // A handler that isn't deployed (or a proxy that swallows it) is
            // NOT "no data" - counter views use this flag to say "code
            // deployment incomplete" instead of an empty grid.
            if (response.StatusCode is HttpStatusCode.NotFound or HttpStatusCode.MethodNotAllowed)
                failure.ErrorDetails = MissingEndpoint;
            return failure;
        }
    }

    /// <summary><see cref="ApiResponse{T}.ErrorDetails"/> that marks a transport failure.</summary>
    public const string NetworkError = "network";
    /// <summary>
    /// <see cref="ApiResponse{T}.ErrorDetails"/> on a 404/405: the route isn't
    /// in the server build. Counter views show "code incomplete" instead of "no data".
    /// </summary>
    public const string MissingEndpoint = "missing-endpoint";

    /// <summary>
    /// Only transport failures get NetworkError; status failures leave ErrorDetails null unless
    /// tagged as MissingEndpoint.
    /// </summary>
    private static ApiResponse<T> Fail<T>(string message, bool isNetwork = false)
        => new() { Success = false, Message = message, ErrorDetails = isNetwork ? NetworkError : null };
}
