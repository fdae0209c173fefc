// Stand-in for the game's HTTP server: a small in-memory replacement, not the real server.
// It answers the few commands the game sends, keeping users and kill counts in memory only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        private class User
        {
            public long UserUid, LoginDate, RegisterDate, BestScore;
            public long LogoutDate = 0, LanguageCode = 0; // never changed by this stand-in
            public long BestCombo, LoginCount, PlayCount, BgmOption = 1, SoundOption = 1, AppReviewFlag;
            public string GoogleId = "", GoogleNickname = "", GoogleImageUrl = "", SessionId = "", DeviceId = "", UserPushId = "";
            public SortedDictionary<long, long> Kills = new SortedDictionary<long, long>();
        }

        private static readonly JsonSerializerOptions JsonOptions =
            new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private readonly object _lock = new object();
        private readonly List<User> _users = new List<User>();
        private readonly string _versionCode;
        private HttpListener _listener;
        private Thread _thread;

        public int Port { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/index.php/"; } }

        public Server(int port, string versionCode)
        {
            Port = port;
            _versionCode = versionCode ?? "";
        }

        public void Start()
        {
            if (Port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            _listener.Start();
            _thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
            _thread.Start();
        }

        public void Stop()
        {
            var listener = _listener;
            _listener = null;
            if (listener == null) return;
            try { listener.Stop(); listener.Close(); } catch (Exception) { }
            _thread?.Join(2000);
        }

        private void Loop()
        {
            var listener = _listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { break; }
                new Thread(() => Serve(ctx)) { IsBackground = true }.Start();
            }
        }

        private void Serve(HttpListenerContext ctx)
        {
            try
            {
                var req = ctx.Request;
                if ((req.HttpMethod == "POST" || req.HttpMethod == "PUT") && req.Headers["Content-Length"] == null
                    && req.Headers["Transfer-Encoding"] == null)
                {
                    // HttpListener has already answered 411 Length Required; do not run the command.
                    Console.WriteLine(req.HttpMethod + " " + req.RawUrl + " -> 411 (no Content-Length)");
                    return;
                }
                int status = 200;
                JsonObject answer = Handle(req.RawUrl ?? "");
                if (answer == null) status = 404;
                var resp = ctx.Response;
                resp.StatusCode = status;
                byte[] body = answer == null ? new byte[0] : Encoding.UTF8.GetBytes(answer.ToJsonString(JsonOptions));
                if (answer != null) resp.ContentType = "application/json; charset=utf-8";
                resp.ContentLength64 = body.Length;
                resp.OutputStream.Write(body, 0, body.Length);
                resp.Close();
                Console.WriteLine(req.HttpMethod + " " + req.RawUrl + " -> " + status);
            }
            catch (Exception e)
            {
                Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.RawUrl + " -> error: " + e.Message);
                try { ctx.Response.Abort(); } catch (Exception) { }
            }
        }

        // Returns null for an unknown command (HTTP 404).
        private JsonObject Handle(string rawUrl)
        {
            int q = rawUrl.IndexOf('?');
            if (q >= 0) rawUrl = rawUrl.Substring(0, q);
            const string marker = "index.php/";
            int at = rawUrl.IndexOf(marker, StringComparison.Ordinal);
            if (at < 0) return null;
            // The login command escapes each value and then its whole path ('/' too): decode the
            // path, split it, then decode each value.
            string path = WebUtility.UrlDecode(rawUrl.Substring(at + marker.Length));
            string[] seg = path.Split('/').Select(s => WebUtility.UrlDecode(s)).ToArray();
            if (seg.Length < 2) return null;
            string cmd = seg[0] + "/" + seg[1];
            string[] a = seg.Skip(2).ToArray(); // a trailing empty segment is simply never read

            lock (_lock)
            {
                switch (cmd)
                {
                    case "ft_authentication/version_code":
                        return Ok(new JsonObject { ["version_code"] = _versionCode });
                    case "ft_authentication/login":
                        return Login(a);
                    case "ft_play/play_end":
                    case "ft_user/killdata_list":
                    case "ft_user/option_update":
                    case "ft_user/pushid_set":
                    case "ft_user/app_review_flag_update":
                        return WithSession(cmd, a);
                    default:
                        return null;
                }
            }
        }

        private JsonObject Login(string[] a)
        {
            long now = Now();
            string googleId = Arg(a, 0);
            if (string.IsNullOrEmpty(googleId))
                return new JsonObject { ["issuccess"] = "false", ["error"] = 1, ["server_time"] = now };
            User u = _users.FirstOrDefault(x => x.GoogleId == googleId);
            if (u == null)
            {
                u = new User { UserUid = _users.Count + 1, GoogleId = googleId, RegisterDate = now };
                _users.Add(u);
            }
            u.GoogleNickname = Arg(a, 1) ?? "";
            u.GoogleImageUrl = Arg(a, 2) ?? "";
            u.DeviceId = Arg(a, 3) ?? "";
            u.LoginCount++;
            u.LoginDate = now;
            u.SessionId = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
            return Ok(new JsonObject { ["server_time"] = now, ["ft_user"] = UserJson(u) });
        }

        private JsonObject WithSession(string cmd, string[] a)
        {
            string session = Arg(a, 0);
            long uid;
            if (session == null || !TryLong(Arg(a, 1), out uid)) return Fail(1);
            User u = _users.FirstOrDefault(x => x.UserUid == uid);
            if (u == null || u.SessionId != session) return Fail(100);

            switch (cmd)
            {
                case "ft_play/play_end":
                {
                    long score, combo;
                    if (!TryLong(Arg(a, 2), out score) || !TryLong(Arg(a, 3), out combo)) return Fail(1);
                    string kd = Arg(a, 4) ?? "";
                    string[] parts = kd.Split(';', StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length % 2 != 0) return Fail(1);
                    var pairs = new List<KeyValuePair<long, long>>();
                    for (int i = 0; i < parts.Length; i += 2)
                    {
                        long npc, count;
                        if (!TryLong(parts[i], out npc) || !TryLong(parts[i + 1], out count)) return Fail(1);
                        pairs.Add(new KeyValuePair<long, long>(npc, count));
                    }
                    u.BestScore = Math.Max(u.BestScore, score);
                    u.BestCombo = Math.Max(u.BestCombo, combo);
                    u.PlayCount++;
                    foreach (var p in pairs)
                    {
                        long old;
                        u.Kills.TryGetValue(p.Key, out old);
                        u.Kills[p.Key] = old + p.Value;
                    }
                    JsonObject r = Ok(new JsonObject { ["current_score"] = score, ["ft_user"] = UserJson(u) });
                    AddKills(r, u);
                    return r;
                }
                case "ft_user/killdata_list":
                {
                    JsonObject r = Ok(new JsonObject());
                    AddKills(r, u);
                    return r;
                }
                case "ft_user/option_update":
                {
                    long bgm, sound;
                    if (!TryLong(Arg(a, 2), out bgm) || !TryLong(Arg(a, 3), out sound)
                        || (bgm != 0 && bgm != 1) || (sound != 0 && sound != 1)) return Fail(1);
                    u.BgmOption = bgm;
                    u.SoundOption = sound;
                    break;
                }
                case "ft_user/pushid_set":
                {
                    string pushId = Arg(a, 2);
                    if (pushId == null) return Fail(1);
                    u.UserPushId = pushId;
                    break;
                }
                case "ft_user/app_review_flag_update":
                    u.AppReviewFlag = 1;
                    break;
            }
            return Ok(new JsonObject { ["ft_user"] = UserJson(u) });
        }

        private JsonObject UserJson(User u)
        {
            long ranking = 1 + _users.Count(x => x.BestScore > u.BestScore);
            return new JsonObject
            {
                ["user_uid"] = u.UserUid,
                ["login_date"] = u.LoginDate,
                ["logout_date"] = u.LogoutDate,
                ["register_date"] = u.RegisterDate,
                ["language_code"] = u.LanguageCode,
                ["best_score"] = u.BestScore,
                ["ranking"] = ranking,
                ["best_combo"] = u.BestCombo,
                ["login_count"] = u.LoginCount,
                ["play_count"] = u.PlayCount,
                ["bgm_option"] = u.BgmOption,
                ["sound_option"] = u.SoundOption,
                ["app_review_flag"] = u.AppReviewFlag,
                ["google_id"] = u.GoogleId,
                ["google_nickname"] = u.GoogleNickname,
                ["google_image_url"] = u.GoogleImageUrl,
                ["session_id"] = u.SessionId,
                ["device_id"] = u.DeviceId,
                ["user_push_id"] = u.UserPushId,
            };
        }

        private static void AddKills(JsonObject r, User u)
        {
            var list = new JsonArray();
            foreach (var k in u.Kills) // SortedDictionary: ordered by npc_id
                list.Add(new JsonObject { ["user_uid"] = u.UserUid, ["npc_id"] = k.Key, ["npc_count"] = k.Value });
            r["ft_user_killdata_count"] = u.Kills.Count;
            r["ft_user_killdata"] = list;
        }

        private static JsonObject Ok(JsonObject rest)
        {
            var r = new JsonObject { ["issuccess"] = "true", ["error"] = 0 };
            foreach (var kv in rest.ToList())
            {
                rest.Remove(kv.Key);
                r[kv.Key] = kv.Value;
            }
            return r;
        }

        private static JsonObject Fail(int error)
        {
            return new JsonObject { ["issuccess"] = "false", ["error"] = error };
        }

        private static string Arg(string[] a, int i)
        {
            return i < a.Length ? a[i] : null;
        }

        private static bool TryLong(string s, out long v)
        {
            return long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out v);
        }

        private static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
