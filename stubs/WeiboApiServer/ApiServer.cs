// Stand-in for the Weibo API, which cannot be reached from here. A small HttpListener server that
// keeps accounts, weibos, pictures, comments and follows in memory and answers the API paths that
// the SDK calls from that state. Each access token stands for one account, made on its first use.
// Sign-in (OAuth) is not served.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace WeiboApiServer
{
    /// <summary>
    /// Answers the Weibo API paths from accounts, weibos, comments and follows kept only in memory,
    /// so all of it is lost when the process ends. A listener thread hands each request to the
    /// thread pool. Handle reads the query string and any form or multipart body into args and
    /// files, then runs Answer under one lock, so a request never sees the lists change part way
    /// through. Unlike the real Weibo API, which accepts only tokens issued through OAuth sign-in,
    /// any access_token is accepted here. Errors come back as HTTP 400 with error and error_code
    /// fields, but the codes are this server's own.
    /// </summary>
    public class ApiServer
    {
        private class Account
        {
            public long Id;
            public string ScreenName;
        }

        private class Weibo
        {
            public long Id;
            public string Text;
            public DateTime CreatedAt;
            public Account User;
        }

        private class CommentEntry
        {
            public long Id;
            public string Text;
            public DateTime CreatedAt;
            public Account User;
            public Weibo Status;
        }

        private class ApiError : Exception
        {
            public readonly int Code;

            public ApiError(int code, string message) : base(message)
            {
                Code = code;
            }
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly string basePath;
        private readonly object sync = new object();
        private readonly Dictionary<string, Account> accountsByToken = new Dictionary<string, Account>();
        private readonly List<Weibo> weibos = new List<Weibo>();
        private readonly List<CommentEntry> comments = new List<CommentEntry>();
        private readonly HashSet<Tuple<long, long>> follows = new HashSet<Tuple<long, long>>();
        private readonly List<string[]> places = new List<string[]>();
        private long nextId = 3000000001;

        /// <summary>
        /// The pictures uploaded with a weibo, by weibo id.
        /// </summary>
        public readonly Dictionary<long, byte[]> Pictures = new Dictionary<long, byte[]>();

        /// <param name="address">The API address, such as http://127.0.0.1:8090/; it ends with "/".</param>
        public ApiServer(string address)
        {
            listener.Prefixes.Add(address);
            basePath = new Uri(address).AbsolutePath;
            using (var reader = new StreamReader(typeof(ApiServer).Assembly.GetManifestResourceStream("places.txt"), Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length > 0 && !line.StartsWith("#"))
                        places.Add(line.Split('\t'));
                }
            }
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Handle(context));
                    }
                    catch (HttpListenerException)
                    {
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        private void Handle(HttpListenerContext context)
        {
            string reply;
            try
            {
                var args = new Dictionary<string, string>();
                var files = new Dictionary<string, byte[]>();
                string rawUrl = context.Request.RawUrl;
                int query = rawUrl.IndexOf('?');
                string path = query < 0 ? rawUrl : rawUrl.Substring(0, query);
                if (query >= 0)
                    ReadForm(rawUrl.Substring(query + 1), args);
                ReadBody(context.Request, args, files);
                path = path.Substring(Math.Min(basePath.Length, path.Length));
                if (path.EndsWith(".json"))
                    path = path.Substring(0, path.Length - ".json".Length);
                lock (sync)
                {
                    reply = Answer(path, args, files).ToString(Newtonsoft.Json.Formatting.None);
                }
                context.Response.StatusCode = (int)HttpStatusCode.OK;
            }
            catch (ApiError e)
            {
                reply = new JObject { { "error", e.Message }, { "error_code", e.Code } }.ToString(Newtonsoft.Json.Formatting.None);
                context.Response.StatusCode = (int)HttpStatusCode.BadRequest;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private JToken Answer(string path, Dictionary<string, string> args, Dictionary<string, byte[]> files)
        {
            // A token never seen before makes a new account rather than being rejected: the first
            // new token becomes user1 with id 1000000001, the next user2 with id 1000000002, and
            // so on.
            Account me = SignedIn(args);
            switch (path)
            {
                case "statuses/public_timeline":
                    return Timeline(weibos);
                case "statuses/friends_timeline":
                case "statuses/home_timeline":
                    return Timeline(weibos.Where(w => w.User == me || Follows(me, w.User)));
                case "statuses/user_timeline":
                    Account user = args.ContainsKey("uid") ? FindAccount(args["uid"]) : me;
                    return Timeline(weibos.Where(w => w.User == user));
                case "statuses/mentions":
                    return Timeline(weibos.Where(w => Mentions(w.Text, me)));
                case "statuses/update":
                    return StatusJson(Post(me, Required(args, "status")));
                case "statuses/upload":
                    string text = Required(args, "status");
                    if (files.Count == 0)
                        throw new ApiError(10001, "a picture is required");
                    Weibo withPicture = Post(me, text);
                    Pictures[withPicture.Id] = files.Values.First();
                    return StatusJson(withPicture);
                case "statuses/repost":
                    FindWeibo(args);
                    string repost;
                    // The original weibo is only checked to exist. The repost is stored as a plain
                    // new weibo, and its reply has no retweeted_status, which the real API returns
                    // for a repost.
                    return StatusJson(Post(me, args.TryGetValue("status", out repost) && repost.Length > 0 ? repost : "转发微博"));
                case "statuses/destroy":
                    Weibo destroyed = FindWeibo(args);
                    if (destroyed.User != me)
                        throw new ApiError(10003, "not your weibo");
                    weibos.Remove(destroyed);
                    comments.RemoveAll(c => c.Status == destroyed);
                    return StatusJson(destroyed);
                case "comments/create":
                    return CommentJson(Comment(me, FindWeibo(args), Required(args, "comment")));
                case "comments/reply":
                    CommentEntry replied = FindComment(args);
                    if (replied.Status != FindWeibo(args))
                        throw new ApiError(10002, "the comment is not on that weibo");
                    return CommentJson(Comment(me, replied.Status, "@" + replied.User.ScreenName + " " + Required(args, "comment")));
                case "comments/destroy":
                    CommentEntry removed = FindComment(args);
                    if (removed.User != me)
                        throw new ApiError(10003, "not your comment");
                    comments.Remove(removed);
                    return CommentJson(removed);
                case "comments/mentions":
                    return CommentList(comments.Where(c => Mentions(c.Text, me)));
                case "comments/by_me":
                    return CommentList(comments.Where(c => c.User == me));
                case "comments/show":
                    Weibo commented = FindWeibo(args);
                    return CommentList(comments.Where(c => c.Status == commented));
                case "users/show":
                    return UserJson(FindAccount(Required(args, "uid")));
                case "users/counts":
                    return new JArray(Required(args, "uids").Split(',').Select(FindAccount).Select(a => new JObject
                    {
                        { "id", a.Id },
                        { "followers_count", accountsByToken.Values.Count(f => Follows(f, a)) },
                        { "friends_count", accountsByToken.Values.Count(f => Follows(a, f)) },
                        { "statuses_count", weibos.Count(w => w.User == a) }
                    }));
                case "friendships/friends":
                    Account follower = args.ContainsKey("uid") ? FindAccount(args["uid"]) : me;
                    return UserList(accountsByToken.Values.Where(a => Follows(follower, a)));
                case "friendships/followers":
                    Account followed = args.ContainsKey("uid") ? FindAccount(args["uid"]) : me;
                    return UserList(accountsByToken.Values.Where(a => Follows(a, followed)));
                case "friendships/create":
                    Account target = FindAccount(Required(args, "uid"));
                    if (target == me || !follows.Add(Tuple.Create(me.Id, target.Id)))
                        throw new ApiError(10004, "already following or yourself");
                    return UserJson(target);
                case "friendships/destroy":
                    Account unfollowed = FindAccount(Required(args, "uid"));
                    if (!follows.Remove(Tuple.Create(me.Id, unfollowed.Id)))
                        throw new ApiError(10004, "not following");
                    return UserJson(unfollowed);
                case "account/get_uid":
                    return new JObject { { "uid", me.Id } };
                case "trends/hourly":
                    return Trends(TimeSpan.FromHours(1));
                case "trends/daily":
                    return Trends(TimeSpan.FromDays(1));
                case "trends/weekly":
                    return Trends(TimeSpan.FromDays(7));
                case "location/geo/geo_to_address":
                    return GeoToAddress(Required(args, "coordinate"));
                case "location/pois/search/by_location":
                    string key = Required(args, "q");
                    // Only entries of the embedded places.txt whose name or address contains q are
                    // matched. Any coordinate, range or paging argument is ignored, and every
                    // match is returned at once.
                    var found = places.Where(p => p[3].Contains(key) || p[8].Contains(key)).Select(PoiJson).ToList();
                    return new JObject { { "pois", new JArray(found) }, { "total_number", found.Count } };
            }
            throw new ApiError(10005, "no such path: " + path);
        }

        private Account SignedIn(Dictionary<string, string> args)
        {
            string token = Required(args, "access_token");
            Account account;
            if (!accountsByToken.TryGetValue(token, out account))
            {
                int number = accountsByToken.Count + 1;
                account = new Account { Id = 1000000000 + number, ScreenName = "user" + number };
                accountsByToken.Add(token, account);
            }
            return account;
        }

        private static string Required(Dictionary<string, string> args, string name)
        {
            string value;
            if (!args.TryGetValue(name, out value) || value.Trim().Length == 0)
                throw new ApiError(10001, "missing parameter: " + name);
            return value;
        }

        private Account FindAccount(string uid)
        {
            Account account = accountsByToken.Values.FirstOrDefault(a => a.Id.ToString() == uid);
            if (account == null)
                throw new ApiError(10002, "no such user: " + uid);
            return account;
        }

        private Weibo FindWeibo(Dictionary<string, string> args)
        {
            string id = Required(args, "id");
            Weibo weibo = weibos.FirstOrDefault(w => w.Id.ToString() == id);
            if (weibo == null)
                throw new ApiError(10002, "no such weibo: " + id);
            return weibo;
        }

        private CommentEntry FindComment(Dictionary<string, string> args)
        {
            string cid = Required(args, "cid");
            CommentEntry comment = comments.FirstOrDefault(c => c.Id.ToString() == cid);
            if (comment == null)
                throw new ApiError(10002, "no such comment: " + cid);
            return comment;
        }

        private bool Follows(Account follower, Account followed)
        {
            return follows.Contains(Tuple.Create(follower.Id, followed.Id));
        }

        private static bool Mentions(string text, Account account)
        {
            return Regex.IsMatch(text, "@" + Regex.Escape(account.ScreenName) + @"(?!\w)");
        }

        private Weibo Post(Account me, string text)
        {
            var weibo = new Weibo { Id = nextId++, Text = text, CreatedAt = DateTime.Now, User = me };
            weibos.Add(weibo);
            return weibo;
        }

        private CommentEntry Comment(Account me, Weibo weibo, string text)
        {
            var comment = new CommentEntry { Id = nextId++, Text = text, CreatedAt = DateTime.Now, User = me, Status = weibo };
            comments.Add(comment);
            return comment;
        }

        private static JObject UserJson(Account account)
        {
            return new JObject { { "id", account.Id }, { "screen_name", account.ScreenName } };
        }

        private static JObject StatusJson(Weibo weibo)
        {
            return new JObject
            {
                { "id", weibo.Id }, { "text", weibo.Text },
                { "created_at", weibo.CreatedAt.ToString("r", CultureInfo.InvariantCulture) }, { "user", UserJson(weibo.User) }
            };
        }

        private static JObject CommentJson(CommentEntry comment)
        {
            return new JObject
            {
                { "id", comment.Id }, { "text", comment.Text },
                { "created_at", comment.CreatedAt.ToString("r", CultureInfo.InvariantCulture) }, { "source", "WeiboApiServer" },
                { "mid", comment.Id.ToString() }, { "user", UserJson(comment.User) }, { "status", StatusJson(comment.Status) }
            };
        }

        /// <summary>
        /// Paging arguments such as count and page are ignored. Every match is returned, newest
        /// first, and total_number is the full count, where the real API returns one page at a
        /// time.
        /// </summary>
        private static JObject Timeline(IEnumerable<Weibo> list)
        {
            var items = list.Reverse().Select(StatusJson).ToList();
            return new JObject { { "statuses", new JArray(items) }, { "total_number", items.Count } };
        }

        private static JObject CommentList(IEnumerable<CommentEntry> list)
        {
            var items = list.Reverse().Select(CommentJson).ToList();
            return new JObject { { "comments", new JArray(items) }, { "total_number", items.Count } };
        }

        private static JObject UserList(IEnumerable<Account> list)
        {
            var items = list.Select(UserJson).ToList();
            return new JObject { { "users", new JArray(items) }, { "total_number", items.Count } };
        }

        /// <summary>
        /// Counts the #topic# of the weibos posted in the last period; delta is the change from the
        /// period before it.
        /// </summary>
        private JObject Trends(TimeSpan period)
        {
            DateTime now = DateTime.Now;
            // Trends are counted only from weibos posted to this server, not across all of Weibo.
            // A topic repeated in one weibo counts once, since Distinct runs per weibo.
            Func<DateTime, DateTime, Dictionary<string, int>> count = (from, to) => weibos
                .Where(w => w.CreatedAt > from && w.CreatedAt <= to)
                .SelectMany(w => Regex.Matches(w.Text, "#([^#]+)#").Cast<Match>().Select(m => m.Groups[1].Value).Distinct())
                .GroupBy(t => t).ToDictionary(g => g.Key, g => g.Count());
            Dictionary<string, int> current = count(now - period, now);
            Dictionary<string, int> before = count(now - period - period, now - period);
            var trends = current.OrderByDescending(t => t.Value).Select(t =>
            {
                int earlier;
                before.TryGetValue(t.Key, out earlier);
                return new JObject { { "name", t.Key }, { "query", t.Key }, { "amount", t.Value }, { "delta", t.Value - earlier } };
            });
            return new JObject
            {
                { "trends", new JObject { { now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture), new JArray(trends) } } },
                { "as_of", (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds }
            };
        }

        private JObject GeoToAddress(string coordinate)
        {
            string[] parts = coordinate.Split(',');
            double longitude, latitude;
            if (parts.Length != 2
                || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out longitude)
                || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out latitude))
                throw new ApiError(10001, "bad coordinate: " + coordinate);
            // The reply is the nearest places.txt entry by squared difference in degrees, not a
            // real reverse geocode. For example, a coordinate of 116.4,39.9 picks whichever entry
            // minimises (lon − 116.4)² + (lat − 39.9)².
            string[] p = places.OrderBy(place => Math.Pow(Coordinate(place[1]) - longitude, 2) + Math.Pow(Coordinate(place[2]) - latitude, 2)).First();
            var geo = new JObject
            {
                { "longitude", p[1] }, { "latitude", p[2] }, { "city", p[4] }, { "province", p[5] },
                { "city_name", p[6] }, { "province_name", p[7] }, { "address", p[8] }
            };
            return new JObject { { "geos", new JArray(geo) } };
        }

        private static double Coordinate(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        private static JObject PoiJson(string[] p)
        {
            return new JObject
            {
                { "pid", p[0] }, { "longitude", p[1] }, { "latitude", p[2] }, { "name", p[3] }, { "city_name", p[6] },
                { "province_name", p[7] }, { "address", p[8] }, { "telephone", p[9] }, { "category", p[10] },
                { "navigator", "" }, { "pic_url", "" }
            };
        }

        private static void ReadForm(string form, Dictionary<string, string> args)
        {
            foreach (string pair in form.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string name = equals < 0 ? pair : pair.Substring(0, equals);
                string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
                args[Uri.UnescapeDataString(name.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
        }

        private static void ReadBody(HttpListenerRequest request, Dictionary<string, string> args, Dictionary<string, byte[]> files)
        {
            if (!request.HasEntityBody || request.ContentType == null)
                return;
            var buffer = new MemoryStream();
            request.InputStream.CopyTo(buffer);
            byte[] body = buffer.ToArray();
            if (request.ContentType.StartsWith("application/x-www-form-urlencoded"))
            {
                ReadForm(Encoding.UTF8.GetString(body), args);
            }
            else if (request.ContentType.StartsWith("multipart/form-data"))
            {
                string boundary = request.ContentType.Substring(request.ContentType.IndexOf("boundary=") + "boundary=".Length).Trim('"');
                ReadMultipart(body, Encoding.ASCII.GetBytes("--" + boundary), args, files);
            }
        }

        /// <summary>
        /// Each part between two delimiters is headers, a blank line, then the content and a CRLF.
        /// A part with a filename is a file; any other is a field.
        /// </summary>
        private static void ReadMultipart(byte[] body, byte[] delimiter, Dictionary<string, string> args, Dictionary<string, byte[]> files)
        {
            byte[] blankLine = Encoding.ASCII.GetBytes("\r\n\r\n");
            int at = IndexOf(body, delimiter, 0);
            while (at >= 0)
            {
                int start = at + delimiter.Length + 2;
                int next = IndexOf(body, delimiter, start);
                int headersEnd = IndexOf(body, blankLine, start);
                if (next < 0 || headersEnd < 0 || headersEnd > next)
                    break;
                string headers = Encoding.UTF8.GetString(body, start, headersEnd - start);
                int contentStart = headersEnd + blankLine.Length;
                byte[] content = new byte[Math.Max(0, next - 2 - contentStart)];
                Array.Copy(body, contentStart, content, 0, content.Length);
                string name = Regex.Match(headers, "name=\"([^\"]*)\"").Groups[1].Value;
                if (headers.Contains("filename="))
                    files[name] = content;
                else
                    args[name] = Encoding.UTF8.GetString(content);
                at = next;
            }
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }
    }
}
