// Plain stand-in for the game's server (what src/WebServices.cs talks to): device/register, connect,
// score (AES-encrypted endGame) and ranking, with all data kept in memory per Server instance.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
    public class Server : IDisposable
    {
        public const string KEY = "XehE09IMGQqY6niz+azZGQ==";
        public const string IV = "MTIzNDU2Nzg5MDEyMzQ1Ng==";
        const string BadMail = "L'adresse mail n'est pas valide.";

        class Score { public string Mail; public int Value; public long Seq; }

        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();
        readonly Dictionary<string, Dictionary<string, string>> devices = new Dictionary<string, Dictionary<string, string>>();
        readonly Dictionary<string, Score> scores = new Dictionary<string, Score>();
        long seq;
        static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public Server(int iPort)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + iPort + "/");
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Loop);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            try { listener.Close(); } catch (Exception) { }
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string rawPath = request.RawUrl.Split('?')[0].Trim('/');
            int status = 404;
            object body = new { success = 0, message = "Not found" };
            string extra = "";
            try
            {
                string[] parts = rawPath.Split('/').Select(Uri.UnescapeDataString).ToArray();
                Dictionary<string, string> form = request.HttpMethod == "POST" ? ReadForm(request) : new Dictionary<string, string>();
                string route = request.HttpMethod + " " + (parts.Length > 1 && parts[0] == "ranking" ? "ranking" : string.Join("/", parts));
                if (route == "POST device/register")
                {
                    extra = " udid=" + Field(form, "udid") + " token=" + Field(form, "token");
                    lock (sync) { devices[Field(form, "udid")] = form; }
                    (status, body) = (200, new { success = 1 });
                }
                else if (route == "POST connect")
                {
                    (status, body) = (200, Answer(IsMail(Field(form, "mail"))));
                    extra = " mail=" + Field(form, "mail");
                }
                else if (route == "POST score")
                {
                    (status, body, extra) = PostScore(Field(form, "endGame"));
                }
                else if (route == "GET ranking" && (parts.Length == 3 || parts.Length == 4))
                {
                    int page, count;
                    if (int.TryParse(parts[1], out page) && int.TryParse(parts[2], out count) && page >= 1 && count >= 1)
                    {
                        (status, body) = (200, Ranking(page, count, parts.Length == 4 ? parts[3] : null));
                    }
                }
            }
            catch (Exception e)
            {
                (status, body, extra) = (500, new { success = 0, message = e.Message }, " error=" + e.Message);
            }

            Console.WriteLine(request.HttpMethod + " /" + rawPath + " " + status + extra);
            try
            {
                byte[] bytes = JsonSerializer.SerializeToUtf8Bytes(body, jsonOptions);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away or the server was disposed: nothing more to do.
            }
        }

        (int, object, string) PostScore(string endGame)
        {
            string mail;
            int value;
            try
            {
                byte[] cipher = Convert.FromBase64String(endGame);
                byte[] plain;
                using (Aes aes = Aes.Create())
                {
                    aes.Key = Convert.FromBase64String(KEY);
                    plain = aes.DecryptCbc(cipher, Convert.FromBase64String(IV), PaddingMode.Zeros);
                }
                int length = plain.Length;
                while (length > 0 && plain[length - 1] == 0)
                {
                    length--;
                }
                string json = Encoding.UTF8.GetString(plain, 0, length).TrimStart('\uFEFF');
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    value = doc.RootElement.GetProperty("score").GetInt32();
                    mail = doc.RootElement.GetProperty("mail").GetString() ?? "";
                }
            }
            catch (Exception e)
            {
                return (400, new { success = 0, message = "Score illisible." }, " error=" + e.GetType().Name);
            }

            string extra = " mail=" + mail + " score=" + value;
            if (!IsMail(mail))
            {
                return (200, Answer(false), extra);
            }
            lock (sync)
            {
                Score entry;
                if (!scores.TryGetValue(mail, out entry))
                {
                    scores[mail] = new Score { Mail = mail, Value = value, Seq = ++seq };
                }
                else if (value > entry.Value)
                {
                    (entry.Value, entry.Seq) = (value, ++seq);
                }
            }
            return (200, Answer(true), extra);
        }

        object Ranking(int page, int count, string mail)
        {
            List<Score> sorted;
            lock (sync)
            {
                sorted = scores.Values.OrderByDescending(s => s.Value).ThenBy(s => s.Seq).ToList();
            }
            long first = (long)(page - 1) * count;
            List<int> shown = Enumerable.Range(0, sorted.Count).Where(i => i >= first && i < first + count).ToList();
            int own = sorted.FindIndex(s => s.Mail == mail);
            if (own >= 0 && !shown.Contains(own))
            {
                shown.Add(own);
            }
            return shown.Select(i => new { email = sorted[i].Mail, displayName = sorted[i].Mail.Split('@')[0], score = sorted[i].Value, rank = i + 1 }).ToList();
        }

        static object Answer(bool ok)
        {
            return ok ? (object)new { success = 1 } : new { success = 0, message = BadMail };
        }

        static bool IsMail(string mail)
        {
            return Regex.IsMatch(mail ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s.]+$");
        }

        static string Field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) ? value : "";
        }

        static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                foreach (string pair in reader.ReadToEnd().Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = pair.Split('=', 2);
                    form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
                }
            }
            return form;
        }
    }
}
