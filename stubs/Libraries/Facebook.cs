// Stand-in for the Facebook C# SDK (namespace Facebook) and its Android sign-in screen, a sign-in
// service that is not rebuilt here. People, tokens, posts, comments and likes are kept in
// facebook.json in the device's data folder, so that tokens stay valid across a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using StandIn;

namespace Facebook
{
    /// <summary>A JSON object, as the SDK answers: a dictionary that prints as JSON.</summary>
    public class JsonObject : Dictionary<string, object>
    {
        public override string ToString() => JsonConvert.SerializeObject(this);
    }

    public class FacebookOAuthException : Exception
    {
        public FacebookOAuthException(string message) : base(message) { }
    }

    public class FacebookClient
    {
        readonly string accessToken;

        public FacebookClient(string accessToken) { this.accessToken = accessToken; }

        public Task<object> GetTaskAsync(string path) => GetTaskAsync(path, null);

        public Task<object> GetTaskAsync(string path, object parameters) => Answer(store =>
        {
            var me = store.Me(accessToken);
            if (path == "me") return new JsonObject { ["id"] = me, ["name"] = store.People[me] };
            if (path == FacebookStore.PageId)
                return new JsonObject { ["id"] = path, ["name"] = "Infos Radars", ["link"] = "http://www.facebook.com/sample.page", ["likes"] = store.People.Count, ["talking_about_count"] = store.Posts.Count, ["description"] = "Infos Radars" };
            throw new FacebookOAuthException("Unsupported get request: " + path);
        });

        /// <summary>Posts on a wall ("me/feed", "{id}/feed"), or a comment or a like on a post ("{id}/comments", "{id}/likes").</summary>
        public Task<object> PostTaskAsync(string path, object parameters) => Answer(store =>
        {
            var parts = path.Split('/');
            if (parts.Length != 2 || !new[] { "feed", "comments", "likes" }.Contains(parts[1]))
                throw new FacebookOAuthException("Unsupported post request: " + path);
            var post = new FacebookStore.Post
            {
                Id = (store.Posts.Count + 1).ToString(),
                Kind = parts[1],
                Target = parts[0] == "me" ? store.Me(accessToken) : parts[0],
                From = store.Me(accessToken),
                Fields = ((IDictionary<string, object>)parameters).ToDictionary(p => p.Key, p => p.Value?.ToString()),
            };
            store.Posts.Add(post);
            return new JsonObject { ["id"] = post.Id };
        });

        static Task<object> Answer(Func<FacebookStore, object> answer)
        {
            try
            {
                if (!Device.Current.NetworkOn) throw new System.Net.WebException("Network is unreachable");
                return Task.FromResult(FacebookStore.Change(answer));
            }
            catch (Exception e)
            {
                return Task.FromException<object>(e);
            }
        }
    }

    public class FacebookStore
    {
        public const string PageId = "YOUR_FACEBOOK_PAGE_ID";
        public Dictionary<string, string> People { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> Tokens { get; set; } = new Dictionary<string, string>();
        public List<Post> Posts { get; set; } = new List<Post>();

        public class Post
        {
            public string Id, Kind, Target, From;
            public Dictionary<string, string> Fields;
        }

        public string Me(string token) =>
            token != null && Tokens.TryGetValue(token, out var id) ? id : throw new FacebookOAuthException("Invalid OAuth access token.");

        /// <summary>Reads the store of the current device, lets the change run, and writes it back.</summary>
        public static T Change<T>(Func<FacebookStore, T> change)
        {
            var file = Path.Combine(Device.Current.DataDir, "facebook.json");
            lock (typeof(FacebookStore))
            {
                var store = File.Exists(file) ? JsonConvert.DeserializeObject<FacebookStore>(File.ReadAllText(file)) : new FacebookStore();
                var result = change(store);
                File.WriteAllText(file, JsonConvert.SerializeObject(store, Formatting.Indented));
                return result;
            }
        }

        /// <summary>The same name always gives the same user id; each sign-in issues a new token.</summary>
        public static (string userId, string token) SignIn(string name) => Change(store =>
        {
            var hash = SHA1.HashData(Encoding.UTF8.GetBytes(name.ToLowerInvariant()));
            var id = "1000" + BitConverter.ToUInt32(hash, 0).ToString("D10");
            store.People[id] = name;
            var token = Guid.NewGuid().ToString("N");
            store.Tokens[token] = id;
            return (id, token);
        });
    }

    /// <summary>The sign-in screen: a name field and a sign-in button; back cancels.</summary>
    public class FBWebViewAuthActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var layout = new LinearLayout(this);
            var name = new EditText(this) { Name = "fbName" };
            var signIn = new Button(this) { Name = "btnFbSignIn", Text = "Se connecter" };
            layout.AddView(new TextView(this) { Text = "Facebook (stand-in): votre nom" });
            layout.AddView(name);
            layout.AddView(signIn);
            SetContentView(layout);
            signIn.Click += (sender, e) =>
            {
                if (string.IsNullOrWhiteSpace(name.Text)) return;
                var (userId, token) = FacebookStore.SignIn(name.Text.Trim());
                var data = new Intent();
                data.PutExtra("AccessToken", token);
                data.PutExtra("UserId", userId);
                SetResult(Result.Ok, data);
                Finish();
            };
        }
    }
}

namespace FacebookMonoDroid
{
    /// <summary>The Facebook Android library's resources, whose ids the app's designer writes.</summary>
    public class Resource
    {
        public class String
        {
            public static int library_name;
        }
    }
}
