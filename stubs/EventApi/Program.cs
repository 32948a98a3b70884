// Stand-in for the QUADALOR events API (Constants.UrlBase, which can't be had here), with a plain
// stand-in for the ADFS sign-in. Written from the app's own calls: it answers under /EventApi/VNext/v3/
// what RestService and the services that use it ask for, from data.json beside it (or the file that the
// DataFile setting names). Tokens, ADFS codes and attendance records live in memory only.
// Start: dotnet run --project stubs/EventApi -- --urls http://127.0.0.1:5080
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.DataProtection;
using VELRILIO.ObleBex.Models;

EventApi.Create(args).Run();

public static class EventApi
{
    const string UsernameAdfs = "velrilio-adfs";

    public static WebApplication Create(string[] args)
    {
        var app = WebApplication.CreateBuilder(args).Build();
        var dataFile = app.Configuration["DataFile"] ?? Path.Combine(AppContext.BaseDirectory, "data.json");
        var data = JsonSerializer.Deserialize<StubData>(File.ReadAllText(dataFile), JsonSerializerOptions.Web)!;

        var tokens = new ConcurrentDictionary<string, (StubUser User, DateTime Expires)>();
        var adfsCodes = new ConcurrentDictionary<string, StubUser>();
        var attendance = new ConcurrentDictionary<string, AttendanceModel>();
        var keys = new EphemeralDataProtectionProvider();
        var crypto = keys.CreateProtector("Crypto");
        var links = keys.CreateProtector("AttachmentS").ToTimeLimitedDataProtector();

        StubUser? FindUser(string? username, string? password) =>
            data.Users.FirstOrDefault(u => u.User.UserName == username && u.Password == password);
        string NewSecret() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
        StubUser Caller(HttpContext context) => (StubUser)context.Items[nameof(StubUser)]!;
        IEnumerable<AttachmentModel> Attachments(int eventId) =>
            data.Programs.GetValueOrDefault(eventId, []).SelectMany(p => p.Agenda).SelectMany(a => a.Attachments);

        var v3 = app.MapGroup("/EventApi/VNext/v3");

        v3.MapPost("/Token", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            StubUser? user = null;
            if (form["username"] == UsernameAdfs)
                adfsCodes.TryRemove(form["password"].ToString(), out user);
            else
                user = FindUser(form["username"], form["password"]);
            if (user is null || form["grant_type"] != "password")
                return Results.BadRequest(new { error = "invalid_grant", error_description = "The user name or password is incorrect." });

            var token = NewSecret();
            var issued = DateTime.UtcNow;
            var expires = issued.AddDays(1);
            tokens[token] = (user, expires);
            return Results.Json(new Dictionary<string, object>
            {
                ["access_token"] = token,
                ["token_type"] = "bearer",
                ["expires_in"] = (int)(expires - issued).TotalSeconds,
                ["userName"] = user.User.UserName,
                [".issued"] = issued,
                [".expires"] = expires
            });
        });

        // The signed link that api/AttachmentS/generate hands out: no bearer token, only the signature.
        v3.MapGet("/Download", (string token) =>
        {
            try
            {
                var id = int.Parse(links.Unprotect(token));
                return Results.File(Encoding.UTF8.GetBytes(data.Files[id]), "application/octet-stream");
            }
            catch (Exception)
            {
                return Results.NotFound();
            }
        });

        var api = v3.MapGroup("/api").AddEndpointFilter(async (context, next) =>
        {
            var header = context.HttpContext.Request.Headers.Authorization.ToString();
            if (!header.StartsWith("Bearer ") || !tokens.TryGetValue(header["Bearer ".Length..], out var session) || session.Expires <= DateTime.UtcNow)
                return Results.Unauthorized();
            context.HttpContext.Items[nameof(StubUser)] = session.User;
            return await next(context);
        });

        api.MapGet("/Event", (HttpContext context) =>
        {
            var user = Caller(context);
            bool Mine(int eventId) => user.Events.Contains(eventId);
            return new LoginModel
            {
                Name = user.User.Name,
                UserName = user.User.UserName,
                NoPengenalan = user.User.NoPengenalan,
                User = user.User,
                Events = data.Events.Where(e => Mine(e.Id)).ToList(),
                Penceramah = data.Penceramah.Where(p => Mine(p.EventID)).ToList(),
                Peserta = data.Peserta.Where(p => Mine(p.EventID)).ToList(),
                Urusetia = data.Urusetia.Where(p => Mine(p.EventID)).ToList(),
                Venue = data.Venue.Where(v => Mine(v.EventID)).ToList(),
                Gallery = data.Gallery.Where(g => Mine(g.EventID)).ToList(),
                Info = data.Info.Where(i => Mine(i.EventID)).ToList()
            };
        });

        api.MapPost("/Program", (EventModel model) => data.Programs.GetValueOrDefault(model.Id, []));

        api.MapPost("/AttachmentS", (EventModel model) => Attachments(model.Id));

        api.MapGet("/AttachmentS/{id:int}", (int id) =>
            data.Files.TryGetValue(id, out var content)
                ? Results.File(Encoding.UTF8.GetBytes(content), "application/octet-stream")
                : Results.NotFound());

        api.MapGet("/AttachmentS/generate", (int id, HttpRequest request) =>
            data.Files.ContainsKey(id)
                ? Results.Json($"{request.Scheme}://{request.Host}/EventApi/VNext/v3/Download?token={links.Protect(id.ToString(), TimeSpan.FromMinutes(15))}")
                : Results.NotFound());

        api.MapPost("/Crypto", (CryptoModel model) =>
        {
            if (model.Encrypt)
                model.CipherText = crypto.Protect(model.PlainText);
            else
            {
                try { model.PlainText = crypto.Unprotect(model.CipherText); }
                catch (Exception) { model.PlainText = null; }
            }
            return model;
        });

        api.MapPost("/Attendance", (AttendanceModel model, HttpContext context) =>
        {
            var ev = model.Signature is null
                ? data.Events.FirstOrDefault(e => e.Id == model.EventId)
                : data.Events.FirstOrDefault(e => e.QRCodeSignature == model.Signature);
            if (ev is null)
            {
                model.Error = true;
                model.ErrorMessage = "Aktiviti tidak dijumpai.";
            }
            else if (!attendance.TryAdd($"{ev.Id}/{Caller(context).User.UserId}", model))
            {
                model.Error = true;
                model.ErrorMessage = "Kehadiran anda bagi aktiviti ini telah direkodkan.";
            }
            else
            {
                model.EventId = ev.Id;
                model.Result = true;
            }
            return model;
        });

        api.MapPost("/Notification", (NotificationModel model) =>
            data.Notifications.Where(n => n.EventId == model.EventId).OrderByDescending(n => n.SentAt));

        // Plain stand-in for the ADFS sign-in: a form, then a redirect with a one-time code.
        IResult SignInForm(string redirectUri, string message) => Results.Content(
            $"""
            <html><body><form method="post">
            <p>{WebUtility.HtmlEncode(message)}</p>
            <input type="hidden" name="redirect_uri" value="{WebUtility.HtmlEncode(redirectUri)}">
            <input name="username" placeholder="Username"> <input name="password" type="password" placeholder="Password">
            <button type="submit">Log Masuk</button>
            </form></body></html>
            """, "text/html");

        // This stub shows the form for any redirect_uri and ignores client_id, response_type and
        // the other query values, unlike AD FS, which rejects a client_id or redirect URI not
        // registered with it.
        app.MapGet("/adfs/oauth2/authorize", (string redirect_uri) => SignInForm(redirect_uri, ""));

        app.MapPost("/adfs/oauth2/authorize", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            var user = FindUser(form["username"], form["password"]);
            if (user is null)
                return SignInForm(form["redirect_uri"].ToString(), "Log Masuk Tidak Berjaya!");
            var code = NewSecret();
            // Codes here never expire and are dropped only when redeemed, unlike AD FS, whose
            // authorization codes are short-lived.
            adfsCodes[code] = user;
            // The redirect carries only the code and drops any state value, unlike AD FS, which
            // returns the state sent to authorize.
            return Results.Redirect($"{form["redirect_uri"]}?code={code}");
        });

        return app;
    }
}

public class StubUser
{
    public string Password { get; set; } = "";
    public List<int> Events { get; set; } = [];
    public UserModel User { get; set; } = new();
}

public class StubData
{
    public List<StubUser> Users { get; set; } = [];
    public List<EventModel> Events { get; set; } = [];
    public List<PenceramahModel> Penceramah { get; set; } = [];
    public List<PesertaModel> Peserta { get; set; } = [];
    public List<PesertaModel> Urusetia { get; set; } = [];
    public List<VenueModel> Venue { get; set; } = [];
    public List<GalleryModel> Gallery { get; set; } = [];
    public List<InfoModel> Info { get; set; } = [];
    // Each event's programmes with their agenda and its attachments, by event id.
    public Dictionary<int, List<ProgramModel>> Programs { get; set; } = [];
    // Each attachment's content, by attachment id.
    public Dictionary<int, string> Files { get; set; } = [];
    public List<NotificationModel> Notifications { get; set; } = [];
}
