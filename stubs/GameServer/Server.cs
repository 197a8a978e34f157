// Stand-in for the game's account and leaderboard server (/api/v1/...) and for the old dreamlo
// highscore service (/lb/...): an HttpListener on a loopback URL, everything kept in memory. Mail is
// a line on standard output: "mail to <email>: <kind> code <code>".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server
    {
        class User
        {
            public string Id, Username, Email, PasswordSha512;
            public long CreationDate;
            public int SelectedSkin;
            public JsonObject Statistics = new JsonObject { ["TotalPlayTime"] = 0, ["TotalStartups"] = 0, ["TotalJumps"] = 0, ["TotalDeaths"] = 0, ["TotalMoney"] = 0 };
        }

        class Entry { public string Id; public User User; public float Time; public int Score; public long CreationDate, Seq; }

        readonly HttpListener listener = new HttpListener();
        readonly List<User> users = new List<User>();
        readonly List<Entry> entries = new List<Entry>();
        readonly Dictionary<string, User> sessions = new Dictionary<string, User>();
        readonly Dictionary<string, (string kind, User user)> codes = new Dictionary<string, (string, User)>();
        readonly Dictionary<string, int> highscores = new Dictionary<string, int>();
        readonly Random random = new Random();
        readonly object gate = new object();

        /// The mail sent, one line each, as printed.
        public readonly List<string> Mail = new List<string>();

        public Server(string prefix) { listener.Prefixes.Add(prefix.TrimEnd('/') + "/"); }

        public static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            new Server(url).Start();
            Console.WriteLine("game server stand-in listening on " + url);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => Serve(context));
                }
            });
        }

        public void Stop() => listener.Close();

        static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        void Serve(HttpListenerContext context)
        {
            int status;
            string body;
            try
            {
                string text = new StreamReader(context.Request.InputStream).ReadToEnd();
                JsonObject json = text.TrimStart().StartsWith("{") ? JsonNode.Parse(text) as JsonObject : new JsonObject();
                string path = context.Request.Url.AbsolutePath;
                lock (gate)
                    (status, body) = path.StartsWith("/lb/")
                        ? Dreamlo(path.Split('/', StringSplitOptions.RemoveEmptyEntries))
                        : Api(path.Replace("/api/v1/", ""), json, context.Request.Headers["Authorization"], context.Request);
            }
            catch (Exception e) { (status, body) = (500, e.Message); }
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
            context.Response.StatusCode = status;
            context.Response.ContentType = body != null && body.StartsWith("{") ? "application/json" : "text/plain";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        (int, string) Dreamlo(string[] parts)
        {
            // lb/{code}/add/{name}/{score} or lb/{code}/pipe
            if (parts.Length >= 5 && parts[2] == "add")
            {
                string name = Uri.UnescapeDataString(parts[3].Replace('+', ' '));
                int score = int.Parse(parts[4]);
                if (!highscores.TryGetValue(name, out int best) || score > best) highscores[name] = score;
                return (200, "OK");
            }
            // This stub ignores the leaderboard code in the path and answers a pipe read with
            // name|score lines only. Dreamlo itself adds through a private code, reads through a
            // public code, and puts more fields after the score on each pipe line.
            if (parts.Length >= 3 && parts[2] == "pipe")
                return (200, string.Concat(highscores.OrderByDescending(h => h.Value).Select(h => $"{h.Key}|{h.Value}\n")));
            return (404, "Not found");
        }

        static string S(JsonObject json, string name) => json[name]?.ToString() ?? "";

        JsonObject Full(User u) => new JsonObject
        {
            ["Id"] = u.Id, ["Username"] = u.Username, ["CreationDate"] = u.CreationDate, ["SelectedSkin"] = u.SelectedSkin,
            ["Statistics"] = u.Statistics.DeepClone()
        };

        JsonObject Brief(Entry e) => new JsonObject
        {
            ["Id"] = e.Id, ["Time"] = e.Time, ["Score"] = e.Score, ["CreationDate"] = e.CreationDate,
            ["User"] = new JsonObject { ["Id"] = e.User.Id, ["Username"] = e.User.Username, ["SelectedSkin"] = e.User.SelectedSkin }
        };

        string Send(string kind, User user, string email)
        {
            string code = random.Next(100000, 1000000).ToString();
            codes[code] = (kind, user);
            string line = $"mail to {email}: {kind} code {code}";
            Mail.Add(line);
            Console.WriteLine(line);
            return null;
        }

        bool Code(string auth, string kind, out User user)
        {
            user = null;
            if (auth == null || !codes.TryGetValue(auth, out var c) || c.kind != kind) return false;
            codes.Remove(auth);
            user = c.user;
            return true;
        }

        (int, string) Api(string route, JsonObject json, string auth, HttpListenerRequest request)
        {
            switch (route)
            {
                case "account/register":
                {
                    string name = S(json, "Username"), email = S(json, "Email"), password = S(json, "PasswordSha512");
                    if (name == "" || email == "" || password == "") return (400, "Username, email and password are required.");
                    if (users.Any(u => u.Email == email)) return (400, "Email is already in use.");
                    if (users.Any(u => u.Username == name)) return (400, "Username is already taken.");
                    users.Add(new User { Id = Guid.NewGuid().ToString("N"), Username = name, Email = email, PasswordSha512 = password, CreationDate = Now });
                    return (200, "");
                }
                case "account/logIn":
                {
                    User user = users.FirstOrDefault(u => u.Email == S(json, "Email"));
                    if (user == null || user.PasswordSha512 != S(json, "PasswordSha512")) return (401, "Wrong email or password.");
                    string id = Guid.NewGuid().ToString("N");
                    sessions[id] = user;
                    return (200, new JsonObject { ["Id"] = id, ["ExpiryDate"] = DateTimeOffset.UtcNow.AddDays(30).ToString("o"), ["User"] = Full(user) }.ToJsonString());
                }
                case "account/sendPasswordSession":
                {
                    User user = users.FirstOrDefault(u => u.Email == S(json, "Email"));
                    if (user == null) return (404, "No account with that email.");
                    return (200, Send("password", user, user.Email));
                }
                case "account/setPassword":
                    if (!Code(auth, "password", out User forgetful)) return (403, "Invalid code.");
                    forgetful.PasswordSha512 = S(json, "NewPasswordSha512");
                    return (200, "");
                case "account/setEmail":
                {
                    if (!codes.TryGetValue(auth ?? "", out var c) || c.kind != "email") return (403, "Invalid code.");
                    string email = S(json, "NewEmail");
                    if (email == "" || users.Any(u => u.Email == email)) return (400, "Email is already in use.");
                    Code(auth, "email", out User user);
                    user.Email = email;
                    return (200, "");
                }
                case "account/remove":
                    if (!Code(auth, "removal", out User leaving)) return (403, "Invalid code.");
                    users.Remove(leaving);
                    entries.RemoveAll(e => e.User == leaving);
                    foreach (var s in sessions.Where(s => s.Value == leaving).ToArray()) sessions.Remove(s.Key);
                    return (200, "");
            }
            if (route.StartsWith("users/id/"))
            {
                User user = users.FirstOrDefault(u => u.Id == route.Substring("users/id/".Length));
                return user == null ? (404, "User not found.") : (200, Full(user).ToJsonString());
            }
            if (route == "leaderboard" && request.HttpMethod == "GET") return (200, Leaderboard(request.QueryString));

            if (auth == null || !sessions.TryGetValue(auth, out User me)) return (401, "Not logged in.");
            switch (route)
            {
                case "account/logOut": sessions.Remove(auth); return (200, "");
                case "account/sendEmailSession": return (200, Send("email", me, me.Email));
                case "account/sendRemovalSession": return (200, Send("removal", me, me.Email));
                case "account/setUsername":
                {
                    string name = S(json, "NewUsername");
                    if (name == "") return (400, "Username is required.");
                    if (users.Any(u => u.Username == name && u != me)) return (400, "Username is already taken.");
                    me.Username = name;
                    return (200, "");
                }
                case "skins/set": me.SelectedSkin = (int)json["SelectedSkin"]; return (200, "");
                case "statistics/set": me.Statistics = (JsonObject)json.DeepClone(); return (200, "");
                case "leaderboard/create":
                {
                    var entry = new Entry { Id = Guid.NewGuid().ToString("N"), User = me, Score = (int)json["Score"], Time = (float)json["Time"], CreationDate = Now, Seq = entries.Count == 0 ? 0 : entries.Max(e => e.Seq) + 1 };
                    entries.Add(entry);
                    return (200, Brief(entry).ToJsonString());
                }
            }
            return (404, "Not found.");
        }

        string Leaderboard(System.Collections.Specialized.NameValueCollection q)
        {
            IEnumerable<Entry> list = entries;
            if (!string.IsNullOrEmpty(q["byUser"])) list = list.Where(e => e.User.Id == q["byUser"]);
            if (long.TryParse(q["before"], out long before)) list = list.Where(e => e.CreationDate <= before);
            if (q["onlyBest"] == "true")
                list = list.GroupBy(e => e.User).Select(g => g.OrderByDescending(e => e.Score).ThenBy(e => e.CreationDate).First());
            Func<Entry, double> key = q["orderBy"] == "creationDate" ? e => e.CreationDate : e => e.Score;
            list = q["descending"] == "true" ? list.OrderByDescending(key).ThenByDescending(e => e.Seq) : list.OrderBy(key).ThenBy(e => e.Seq);
            Entry[] all = list.ToArray();
            int from = int.TryParse(q["from"], out int f) ? f : 0;
            int count = int.TryParse(q["count"], out int c) ? c : all.Length;
            return new JsonObject
            {
                ["Entries"] = new JsonArray(all.Skip(from).Take(count).Select(e => (JsonNode)Brief(e)).ToArray()),
                ["Count"] = all.Length
            }.ToJsonString();
        }
    }
}
