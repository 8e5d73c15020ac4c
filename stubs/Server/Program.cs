// Stand-in for the app's own web services (api.example, feed-service.example, incidents.example,
// incidents-api.example), which can't be had here. The app reaches it through the http_proxy
// setting; Kestrel takes the proxy's absolute-form requests, so routes match on the path.
// Settings: --urls (bind 127.0.0.1 on a port), --data (the folder of state.json and outbox.txt),
// --content (the operator's content file, content.json beside the program by default).
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

public static class Server
{
    const string Api = "/infosRadarsService/";
    const string Facebook = "/facebookService/";

    public static void Main(string[] args) => Build(args).Run();

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
        var app = builder.Build();
        var store = new Store(app.Configuration["data"] ?? "data/server",
            app.Configuration["content"] ?? Path.Combine(AppContext.BaseDirectory, "content.json"), app.Logger);

        app.MapPost(Api + "registerUser", async (HttpRequest request) =>
        {
            var form = await Body(request);
            string email = Text(form, "Email"), username = Text(form, "Username");
            return store.Change(state =>
            {
                if (state.Accounts.Any(a => Same(a.Email, email))) return Fail(2, "Cette adresse e-mail est déjà utilisée.");
                if (state.Accounts.Any(a => Same(a.Username, username))) return Fail(3, "Ce pseudo est déjà utilisé.");
                var account = new Account
                {
                    UniqueId = Guid.NewGuid().ToString("N"), Username = username, Email = email,
                    PasswordSha1 = Sha1(Text(form, "Password") ?? ""), PostCode = Text(form, "PostCode"), Gender = Text(form, "Gender"),
                    YearOfBirth = form.TryGetProperty("YearOfBirth", out var year) ? year.GetDateTimeOffset() : default,
                };
                state.Accounts.Add(account);
                store.SendVerification(account);
                return Ok<object>(null, "Compte créé.");
            });
        });

        app.MapGet(Api + "verifyEmail/{code}", (string code) => store.Change(state =>
        {
            var account = state.Accounts.FirstOrDefault(a => a.VerificationCode == code);
            if (account == null) return Fail(2, "Ce lien de vérification n'est pas valable.");
            account.Verified = true;
            account.VerificationCode = null;
            return Ok<object>(null, "Votre adresse e-mail est vérifiée: vous pouvez vous connecter.");
        }));

        app.MapGet(Api + "loginUser/{email}/{sha1}", (string email, string sha1) => store.Read(state =>
        {
            var account = state.Accounts.FirstOrDefault(a => Same(a.Email, email));
            if (account == null) return Fail(3, "Aucun compte n'existe pour cette adresse e-mail.");
            if (account.PasswordSha1 != sha1) return Fail(2, "Le mot de passe est incorrect.");
            if (!account.Verified) return Fail(402, "Votre adresse e-mail n'a pas encore été vérifiée.");
            return Ok(account.UniqueId);
        }));

        app.MapGet(Api + "sendEmailValidation/{email}", (string email) => store.Change(state =>
        {
            var account = state.Accounts.FirstOrDefault(a => Same(a.Email, email));
            if (account == null) return Fail(3, "Aucun compte n'existe pour cette adresse e-mail.");
            if (account.Verified) return Fail(2, "Cette adresse e-mail est déjà vérifiée.");
            store.SendVerification(account);
            return Ok<object>(null, "Un nouvel e-mail de vérification a été envoyé.");
        }));

        app.MapGet(Api + "forgotPassword/{email}", (string email) => store.Change(state =>
        {
            var account = state.Accounts.FirstOrDefault(a => Same(a.Email, email) && !a.IsFacebookUser);
            if (account == null) return Fail(3, "Aucun compte n'existe pour cette adresse e-mail.");
            var password = Convert.ToHexString(RandomNumberGenerator.GetBytes(4)).ToLowerInvariant();
            account.PasswordSha1 = Sha1(password);
            store.Mail(account.Email, "Votre nouveau mot de passe Infos Radars", "Votre mot de passe temporaire: " + password);
            return Ok<object>(null, "Un nouveau mot de passe vous a été envoyé par e-mail.");
        }));

        app.MapPost(Api + "registerUserFacebook", async (HttpRequest request) =>
        {
            var form = await Body(request);
            string id = Text(form, "FacebookUserId"), name = Text(form, "FacebookUserName");
            if (string.IsNullOrEmpty(id)) return Fail(2, "L'utilisateur Facebook est inconnu.");
            return store.Change(state =>
            {
                var account = state.Accounts.FirstOrDefault(a => a.FacebookUserId == id);
                if (account == null)
                    state.Accounts.Add(account = new Account { UniqueId = Guid.NewGuid().ToString("N"), FacebookUserId = id, IsFacebookUser = true, Verified = true });
                account.Username = name;
                return Ok(account.UniqueId);
            });
        });

        app.MapGet(Api + "getSettings/{id}", (string id) => store.Read(state =>
        {
            var a = state.Accounts.FirstOrDefault(x => x.UniqueId == id);
            if (a == null) return Fail(2, "Ce compte est inconnu.");
            return Ok(new
            {
                a.Username, a.Email, a.PostCode, a.Gender, a.YearOfBirth, a.IsFacebookUser, a.DefaultProvince, a.NotificationSound,
                UserProvinceNotifications = a.ProvinceNotifications.Select(p => new { ProvinceId = p }),
            });
        }));

        app.MapPost(Api + "saveSettings", async (HttpRequest request) =>
        {
            var form = await Body(request);
            return store.Change(state =>
            {
                var a = state.Accounts.FirstOrDefault(x => x.UniqueId == Text(form, "UniqueDeviceId"));
                if (a == null) return Fail(2, "Ce compte est inconnu.");
                a.NotificationSound = form.GetProperty("NotificationSound").GetBoolean();
                a.DefaultProvince = form.GetProperty("DefaultProvince").GetInt32();
                a.ProvinceNotifications = form.GetProperty("UserProvinceNotifications").EnumerateArray().Select(p => p.GetProperty("ProvinceId").GetInt32()).ToList();
                return Ok<object>(null, "Paramètres enregistrés.");
            });
        });

        app.MapPost(Api + "sendStats", async (HttpRequest request) =>
        {
            var form = await Body(request);
            return store.Change(state =>
            {
                var a = state.Accounts.FirstOrDefault(x => x.UniqueId == Text(form, "UniqueId"));
                if (a == null) return Fail(2, "Ce compte est inconnu.");
                a.Stats = form;
                a.Token = Text(form, "Token") ?? a.Token;
                return Ok<object>(null);
            });
        });

        app.MapGet(Api + "saveToken/{id}/{token}", (string id, string token) => store.Change(state =>
        {
            var a = state.Accounts.FirstOrDefault(x => x.UniqueId == id);
            if (a == null) return Fail(2, "Ce compte est inconnu.");
            a.Token = token;
            return Ok<object>(null);
        }));

        app.MapGet(Api + "checkValidity/{id}/{version}", (string id, string version) =>
            Version.TryParse(version, out var v) && v >= Version.Parse(store.Content.MinVersion)
                ? Ok<object>(null)
                : Fail(2, "Cette version de l'application n'est plus prise en charge: veuillez la mettre à jour depuis le Play Store."));

        app.MapGet(Api + "getAd/{id}", (string id) => store.Read(state =>
        {
            var seen = state.Accounts.FirstOrDefault(x => x.UniqueId == id)?.Impressions ?? new Dictionary<int, int>();
            var ad = store.Content.Ads.FirstOrDefault(x => seen.GetValueOrDefault(x.Id) < x.Cap);
            string Url(string size) => "http://api.example/ads/" + ad.Image + "-" + size + ".png";
            return ad == null ? Ok<object>(null) : Ok<object>(new { ad.Id, ad.Title, UrlNormal = Url("normal"), UrlLarge = Url("large"), UrlXLarge = Url("xlarge"), ad.Duration, ad.LinkUrl });
        }));

        app.MapGet("/ads/{file}", (string file) =>
        {
            var path = Path.Combine(AppContext.BaseDirectory, "ads", Path.GetFileName(file));
            return File.Exists(path) ? Results.File(path, "image/png") : Results.NotFound();
        });

        app.MapGet(Api + "recordAdImpression/{id}/{adId}", (string id, int adId) => Count(store, id, a => a.Impressions, adId));
        app.MapGet(Api + "recordAdClick/{id}/{adId}", (string id, int adId) => Count(store, id, a => a.Clicks, adId));

        app.MapGet(Api + "getInstructionsDisclaimer/{version}", (string version) => Ok(store.Content.Disclaimer));

        app.MapGet(Api + "getInAppStats", () => store.Read(state => Ok(new
        {
            data = new[]
            {
                Row("Utilisateurs", state.Accounts.Count),
                Row("Messages", state.Posts.Count),
                Row("Commentaires", state.Posts.Sum(p => p.Comments.Count)),
                Row("Likes", state.Posts.Sum(p => p.Likes.Count)),
            },
        })));

        app.MapGet(Api + "getCategoryKeywords", () => Ok(new { data = store.Content.Keywords }));

        app.MapGet(Facebook + "getPostsWithFilters/{count}/{ids}", (int count, string ids) => store.Read(state =>
        {
            var provinces = ids.Split(',').Select(int.Parse).ToList();
            var posts = state.Posts.Where(p => p.ProvinceId == 0 || provinces.Contains(0) || provinces.Contains(p.ProvinceId)).OrderByDescending(p => p.Created).Take(count);
            return Ok(new { data = posts.Select(Incident).ToList() });
        }));

        app.MapPost(Facebook + "sendPost", async (HttpRequest request) =>
        {
            var form = await Body(request);
            return store.Change(state =>
            {
                var a = state.Accounts.FirstOrDefault(x => x.UniqueId == Text(form, "UniqueId"));
                if (a == null) return Fail(2, "Ce compte est inconnu.");
                var post = new Post
                {
                    Id = (state.Posts.Count + 1).ToString(), FromName = Text(form, "from_name"), FromId = Text(form, "from_id"),
                    Message = Text(form, "message"), Created = DateTimeOffset.Now, Platform = Text(form, "Plateform"),
                    Category = int.TryParse(Text(form, "category"), out var c) ? c : 0, ProvinceId = form.GetProperty("ProvinceId").GetInt32(),
                };
                state.Posts.Add(post);
                return Ok(post.Id);
            });
        });

        app.MapPost(Facebook + "sendComment", async (HttpRequest request) =>
        {
            var form = await Body(request);
            return store.Change(state =>
            {
                var post = state.Posts.FirstOrDefault(p => p.Id == Text(form, "postId"));
                if (post == null) return Fail(2, "Ce message n'existe plus.");
                post.Comments.Add(new Comment { Id = post.Id + "_" + (post.Comments.Count + 1), FromName = Text(form, "from_name"), FromId = Text(form, "from_id"), Message = Text(form, "message"), Created = DateTimeOffset.Now });
                return Ok<object>(null);
            });
        });

        app.MapGet(Facebook + "likePost/{postId}/{userId}", (string postId, string userId) => store.Change(state =>
        {
            var post = state.Posts.FirstOrDefault(p => p.Id == postId);
            if (post == null) return Fail(2, "Ce message n'existe plus.");
            if (post.Likes.Any(l => l.Id == userId)) return Fail(3, "Vous avez déjà liké ce message.");
            var name = state.Accounts.FirstOrDefault(a => a.UniqueId == userId || a.FacebookUserId == userId)?.Username;
            post.Likes.Add(new Like { Id = userId, Name = name });
            return Ok<object>(null);
        }));

        return app;
    }

    static object Incident(Post p) => new
    {
        id = p.Id,
        from = new { name = p.FromName, id = p.FromId },
        message = p.Message,
        created_time = p.Created,
        application = new { name = p.Platform },
        likes = new { count = p.Likes.Count, ids = string.Join(",", p.Likes.Select(l => l.Id)), data = p.Likes.Select(l => new { id = l.Id, name = l.Name }) },
        comments = new { count = p.Comments.Count, data = p.Comments.Select(c => new { id = c.Id, from = new { name = c.FromName, id = c.FromId }, message = c.Message, created_time = c.Created }) },
        category = p.Category,
        ProvinceId = p.ProvinceId,
    };

    static IResult Count(Store store, string id, Func<Account, Dictionary<int, int>> counters, int adId) => store.Change(state =>
    {
        var a = state.Accounts.FirstOrDefault(x => x.UniqueId == id);
        if (a == null) return Fail(2, "Ce compte est inconnu.");
        counters(a)[adId] = counters(a).GetValueOrDefault(adId) + 1;
        return Ok<object>(null);
    });

    static object Row(string label, int value) => new { label, value = value.ToString() };
    static IResult Ok<T>(T data, string message = null) => Results.Json(new { ServiceResultType = 1, ServiceResultMessage = message, ServiceResultData = data });
    static IResult Fail(int type, string message) => Results.Json(new { ServiceResultType = type, ServiceResultMessage = message, ServiceResultData = (object)null });
    static async Task<JsonElement> Body(HttpRequest request) => await JsonSerializer.DeserializeAsync<JsonElement>(request.Body);
    static string Text(JsonElement form, string name) => form.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
    static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    /// <summary>The SHA-1 of a password as lowercase hex, as the app sends it to loginUser.</summary>
    public static string Sha1(string password) => Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(password))).ToLowerInvariant();
}

public class Account
{
    public string UniqueId, Username, Email, PasswordSha1, PostCode, Gender, VerificationCode, FacebookUserId, Token;
    public DateTimeOffset YearOfBirth;
    public bool Verified, IsFacebookUser, NotificationSound;
    public int DefaultProvince;
    public List<int> ProvinceNotifications = new();
    public JsonElement? Stats;
    public Dictionary<int, int> Impressions = new(), Clicks = new();
}

public class Post
{
    public string Id, FromName, FromId, Message, Platform;
    public DateTimeOffset Created;
    public int Category, ProvinceId;
    public List<Like> Likes = new();
    public List<Comment> Comments = new();
}

public class Like { public string Id, Name; }

public class Comment
{
    public string Id, FromName, FromId, Message;
    public DateTimeOffset Created;
}

public class State
{
    public List<Account> Accounts = new();
    public List<Post> Posts = new();
}

public class Content
{
    public string MinVersion;
    public object Disclaimer;
    public List<object> Keywords;
    public List<Ad> Ads;
    public class Ad { public int Id, Duration, Cap; public string Title, Image, LinkUrl; }
}

/// <summary>The server's state in state.json, and its outbox, in the data folder.</summary>
public class Store
{
    static readonly JsonSerializerOptions Options = new() { IncludeFields = true, WriteIndented = true };
    readonly string file, outbox, contentFile;
    readonly ILogger log;
    public readonly State State;

    public Store(string folder, string contentFile, ILogger log)
    {
        Directory.CreateDirectory(folder);
        file = Path.Combine(folder, "state.json");
        outbox = Path.Combine(folder, "outbox.txt");
        this.log = log;
        State = File.Exists(file) ? JsonSerializer.Deserialize<State>(File.ReadAllText(file), Options) : new State();
        this.contentFile = contentFile;
    }

    /// <summary>The operator's content, read anew for each request so that an edit takes effect at once.</summary>
    public Content Content => JsonSerializer.Deserialize<Content>(File.ReadAllText(contentFile), Options);

    public T Read<T>(Func<State, T> read)
    {
        lock (State) return read(State);
    }

    public T Change<T>(Func<State, T> change)
    {
        lock (State)
        {
            var result = change(State);
            File.WriteAllText(file, JsonSerializer.Serialize(State, Options));
            return result;
        }
    }

    public void SendVerification(Account account)
    {
        account.VerificationCode = Guid.NewGuid().ToString("N");
        Mail(account.Email, "Vérifiez votre adresse e-mail Infos Radars",
            "Ouvrez ce lien pour vérifier votre adresse: http://api.example/infosRadarsService/verifyEmail/" + account.VerificationCode);
    }

    /// <summary>"Sends" a mail: writes it to the log and to outbox.txt.</summary>
    public void Mail(string to, string subject, string body)
    {
        var mail = "To: " + to + "\nSubject: " + subject + "\n" + body + "\n\n";
        log.LogInformation("mail sent\n{Mail}", mail);
        File.AppendAllText(outbox, mail);
    }
}
