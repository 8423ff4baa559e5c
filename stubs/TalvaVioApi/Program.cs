// Stand-in for the TalvaVio API server: the HTTP side. POST /token (client-credentials sign-in
// whose secret is a timestamp encrypted with this server's RSA key) and every /v1 route the app's
// Services class calls, bound to 127.0.0.1 only.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using TalvaVioApi.Common.V1;

namespace TalvaVioApi
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Settings and data files are looked up next to the program, whatever the working
            // directory.
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = args,
                ContentRootPath = AppContext.BaseDirectory
            });
            builder.Logging.ClearProviders();
            builder.Logging.AddSimpleConsole(o => o.SingleLine = true);
            // Property names as in the shared models; enums stay numbers.
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);

            IConfiguration config = builder.Configuration;
            string[] urls = (config["urls"] ?? string.Empty).Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (urls.Length == 0)
            {
                Console.Error.WriteLine("TalvaVioApi: give an address, e.g. --urls http://127.0.0.1:5080");
                return 2;
            }
            foreach (string url in urls)
            {
                if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || uri.Host != "127.0.0.1")
                {
                    Console.Error.WriteLine($"TalvaVioApi binds to 127.0.0.1 only; '{url}' is refused.");
                    return 2;
                }
            }

            string baseDirectory = AppContext.BaseDirectory;
            string recordingsFolder = config["RecordingsFolder"];
            if (string.IsNullOrWhiteSpace(recordingsFolder))
                recordingsFolder = Path.Combine(Path.GetTempPath(), "talvavio-recordings");
            var store = new Store(
                Path.Combine(baseDirectory, config["DataFile"] ?? "data.json"),
                config.GetSection("Clock").Get<ClockSettings>() ?? new ClockSettings(),
                config.GetValue("DrivingSpeedKmh", 30.0),
                config.GetValue("HealthCardServiceDown", false),
                Path.Combine(baseDirectory, recordingsFolder));
            var signIn = new SignIn(
                Path.Combine(baseDirectory, config["Auth:KeyFile"] ?? "server-key.pem"),
                config["Auth:ClientId"] ?? "<CLIENT_ID>",
                config.GetValue("Auth:SecretToleranceMinutes", 5.0),
                config.GetValue("Auth:TokenSeconds", 3600));

            WebApplication app = builder.Build();
            ILogger log = app.Services.GetRequiredService<ILoggerFactory>().CreateLogger("TalvaVioApi");

            // /v1 needs a valid bearer token; a refused request answers with an ErrorListResponse;
            // one log line per request.
            app.Use(async (context, next) =>
            {
                try
                {
                    if (context.Request.Path.StartsWithSegments("/v1") && !signIn.IsAuthorized(context.Request))
                    {
                        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                        context.Response.Headers.WWWAuthenticate = "Bearer";
                    }
                    else
                    {
                        await next(context);
                    }
                }
                catch (StubException e)
                {
                    context.Response.StatusCode = e.StatusCode;
                    await context.Response.WriteAsJsonAsync(new ErrorListResponse(new ErrorResponse(e.ErrorCode, e.Message)));
                }
                log.LogInformation("{Method} {Path}{Query} -> {Status}", context.Request.Method, context.Request.Path, context.Request.QueryString, context.Response.StatusCode);
            });

            app.MapPost("/token", (HttpRequest request) => signIn.TokenAsync(request));

            RouteGroupBuilder v1 = app.MapGroup("/v1");
            v1.MapGet("/questions", (string surveyType) => store.Questions(surveyType));
            v1.MapGet("/complaints/search", (string input) => store.SearchComplaints(input));
            v1.MapGet("/screeningCountries", () => store.ScreeningCountries());
            v1.MapGet("/triageNotes", (string type) => store.TriageNotes(type));
            v1.MapGet("/hospitals", (HttpRequest request, double? x, double? y) => store.Hospitals(x ?? 0, y ?? 0, SignIn.BearerToken(request)));
            v1.MapGet("/hospitals/{hospitalId:int}/config", (int hospitalId) => store.HospitalConfig(hospitalId));
            v1.MapGet("/urgentCareCenters", (HttpRequest request) => store.UrgentCareCenters(SignIn.BearerToken(request)));
            v1.MapGet("/drivingTime", (double x1, double y1, double x2, double y2) => store.DrivingTime(x1, y1, x2, y2));

            // A string reply goes out as a JSON string literal, which is what the client parses.
            v1.MapPost("/visitors", (VisitorModel visitor) => Results.Json(store.AddVisitor(visitor)));
            v1.MapPost("/visitors/validate", (VisitorModel visitor) => store.ValidateHealthCard(visitor));
            v1.MapGet("/visitors/{uid}/ctas", (string uid) => store.Ctas(uid));
            v1.MapGet("/visitors/{uid}/waitTime", (string uid, double? drivingTime) => store.WaitTime(uid, drivingTime ?? 0));
            v1.MapGet("/visitors/{uid}/status", (string uid) => store.Status(uid));
            v1.MapPost("/visitors/{uid}/cancelVisit", (string uid) =>
            {
                store.CancelVisit(uid);
                return Results.Ok();
            });
            v1.MapPost("/visitors/{uid}/triagedNoEC", (string uid) =>
            {
                store.TriagedNoEc(uid);
                return Results.Ok();
            });
            v1.MapPost("/visitors/{uid}/complaints", (string uid, List<ComplaintAnswerModel> complaints) =>
            {
                store.SaveComplaints(uid, complaints);
                return Results.Ok();
            });
            v1.MapPost("/visitors/{uid}/surveys", (string uid, List<SurveyAnswerInput> answers) =>
            {
                store.SaveSurvey(uid, answers);
                return Results.Ok();
            });

            v1.MapPost("/doctorRecording/{uid}", (string uid, SaveDoctorCommentRequest request) => Results.Json(store.StartRecording(uid, request)));
            // The form is read by hand: binding IFormFile would ask for anti-forgery checks.
            v1.MapPost("/doctorRecording/{streamId}/chunk/{n:int}", async (HttpRequest request, string streamId, int n) =>
            {
                if (!request.HasFormContentType)
                    throw new StubException(400, "InvalidChunk", "A multipart form is required.");
                IFormCollection form = await request.ReadFormAsync();
                IFormFile file = form.Files["file"];
                byte[] bytes = null;
                if (file != null)
                {
                    using var buffer = new MemoryStream();
                    await file.CopyToAsync(buffer);
                    bytes = buffer.ToArray();
                }
                string path = store.SaveChunk(streamId, n, bytes, form["checksum"]);
                if (path != null)
                    log.LogInformation("Recording complete: {Path}", path);
                return Results.Ok();
            });

            app.Run();
            return 0;
        }
    }

    /// <summary>
    /// Client-credentials sign-in: the secret is Base64 of the UTC time "yyyyMMddHHmm" encrypted
    /// (RSA PKCS#1 v1.5) with this server's public key. Tokens are random and kept in memory.
    /// </summary>
    public class SignIn
    {
        private readonly RSA _key = RSA.Create();
        private readonly string _clientId;
        private readonly double _toleranceMinutes;
        private readonly int _tokenSeconds;
        private readonly ConcurrentDictionary<string, DateTime> _tokens = new ConcurrentDictionary<string, DateTime>();

        public SignIn(string keyPath, string clientId, double toleranceMinutes, int tokenSeconds)
        {
            _key.ImportFromPem(File.ReadAllText(keyPath));
            _clientId = clientId;
            _toleranceMinutes = toleranceMinutes;
            _tokenSeconds = tokenSeconds;
        }

        public async Task<IResult> TokenAsync(HttpRequest request)
        {
            if (!request.HasFormContentType)
                return Error("invalid_request");
            IFormCollection form = await request.ReadFormAsync();
            if (form["grant_type"] != "client_credentials")
                return Error("unsupported_grant_type");
            if (form["client_id"] != _clientId || !IsSecretValid(form["client_secret"]))
                return Error("invalid_client");

            string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant();
            _tokens[token] = DateTime.UtcNow.AddSeconds(_tokenSeconds);
            return Results.Json(new { access_token = token, token_type = "bearer", expires_in = _tokenSeconds });
        }

        public bool IsAuthorized(HttpRequest request)
        {
            string token = BearerToken(request);
            if (token == null || !_tokens.TryGetValue(token, out DateTime expiry))
                return false;
            if (expiry > DateTime.UtcNow)
                return true;
            _tokens.TryRemove(token, out _);
            return false;
        }

        public static string BearerToken(HttpRequest request)
        {
            string header = request.Headers.Authorization;
            return header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
                ? header.Substring(7).Trim()
                : null;
        }

        private bool IsSecretValid(string secret)
        {
            try
            {
                byte[] plain;
                lock (_key)
                {
                    plain = _key.Decrypt(Convert.FromBase64String(secret ?? string.Empty), RSAEncryptionPadding.Pkcs1);
                }
                if (!DateTime.TryParseExact(Encoding.ASCII.GetString(plain), "yyyyMMddHHmm", CultureInfo.InvariantCulture,
                        DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out DateTime sent))
                    return false;
                return Math.Abs((DateTime.UtcNow - sent).TotalMinutes) <= _toleranceMinutes;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        /// <summary>
        /// The OAuth error body; the client takes the code after "ErrorCode:" in error_description.
        /// </summary>
        private static IResult Error(string error)
        {
            return Results.Json(
                new { error, error_description = ApiErrorCodes.LoginErrorCodePrefix + ApiErrorCodes.AuthenticationError },
                statusCode: StatusCodes.Status400BadRequest);
        }
    }
}
