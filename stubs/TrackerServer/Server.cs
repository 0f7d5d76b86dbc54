// Stand-in for the tracker web service, which can't be had here; computes its answers from a JSON
// data file. This file holds the HTTP side: listening, sign-in tokens, routing and the replies.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace TrackerServer
{
    public class Server
    {
        const int TokenLifetimeSeconds = 86400;
        static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
        static readonly Encoding Utf8 = new UTF8Encoding(false);

        readonly object sync = new object();
        readonly Dictionary<string, (int Person, DateTime Expires)> tokens = new Dictionary<string, (int, DateTime)>();
        TrackerData data;
        HttpListener listener;
        Thread thread;

        Server()
        {
        }

        /// <summary>
        /// Reads the data file, starts listening on the prefix and serves on background threads.
        /// </summary>
        public static Server Start(string prefix, string dataFile)
        {
            var server = new Server { data = TrackerData.Load(dataFile), listener = new HttpListener() };
            server.listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            server.listener.Start();
            var listening = server.listener;
            server.thread = new Thread(() => server.Listen(listening)) { IsBackground = true, Name = "TrackerServer" };
            server.thread.Start();
            return server;
        }

        /// <summary>
        /// Stops listening. Tokens live only in this instance, so a new Start drops them.
        /// </summary>
        public void Stop()
        {
            var stopping = Interlocked.Exchange(ref listener, null);
            if (stopping == null)
                return;
            try
            {
                stopping.Stop();
                stopping.Close();
            }
            catch (ObjectDisposedException)
            {
            }
            thread.Join(TimeSpan.FromSeconds(5));
        }

        void Listen(HttpListener listening)
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listening.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            try
            {
                Console.Out.WriteLine($"{request.HttpMethod} {request.RawUrl}");
                var path = request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
                var query = HttpUtility.ParseQueryString(request.Url.Query);
                var form = request.HttpMethod == "POST" ? ReadForm(request) : new NameValueCollection();
                object body;
                lock (sync)
                    body = Dispatch(request.HttpMethod, path, query, form, request.Headers["Authorization"]);
                Write(context.Response, 200, body);
            }
            catch (ApiError e)
            {
                Write(context.Response, e.Status, e.Body);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                Write(context.Response, 500, new { error = "server_error", error_description = e.Message });
            }
        }

        static NameValueCollection ReadForm(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Utf8))
                return HttpUtility.ParseQueryString(reader.ReadToEnd());
        }

        static void Write(HttpListenerResponse response, int status, object body)
        {
            try
            {
                response.StatusCode = status;
                var bytes = body == null ? new byte[0] : Utf8.GetBytes(JsonConvert.SerializeObject(body, JsonSettings));
                if (body != null)
                    response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException)
            {
                // The client has gone; nothing is left to answer.
            }
        }

        object Dispatch(string method, string path, NameValueCollection query, NameValueCollection form, string authorization)
        {
            if (path == "/auth/token")
            {
                Require(method, "POST");
                return IssueToken(form);
            }
            if (!path.StartsWith("/api/"))
                throw new ApiError(404);

            var caller = Authenticate(authorization);
            switch (path)
            {
                case "/api/overall":
                    Require(method, "GET");
                    return data.Overall(caller, Int(query, "year"), Int(query, "month"));
                case "/api/persondetails":
                    Require(method, "GET");
                    return data.PersonDetails(Int(query, "personId"), DayOf(query));
                case "/api/attendance":
                    Require(method, "GET");
                    return data.Attendance(DayOf(query));
                case "/api/location":
                    Require(method, "GET");
                    return data.Location(Int(query, "locationId"));
                case "/api/pass/temppass":
                    Require(method, "GET");
                    return data.TempPasses(DashedDate(query["date"], true), Int(query, "userId"));
                case "/api/pass/save":
                    Require(method, "POST");
                    return data.SavePass(DashedDate(form["date"], true), Int(form, "realObjectId"), Int(form, "passObjectId"));
                case "/api/pass/assignedpasses":
                    Require(method, "GET");
                    var month = DashedDate(query["date"], false);
                    return data.AssignedPasses(month.Year, month.Month);
                case "/api/setup/allusers":
                    Require(method, "GET");
                    return data.AllUsers();
                case "/api/searchuser/getusernames":
                    Require(method, "GET");
                    return data.UserNames();
                case "/api/searchuser":
                    Require(method, "GET");
                    return data.EntriesToday(Int(query, "userId"));
                case "/api/report":
                    Require(method, "GET");
                    return data.Report(ReportDate(query, "dateStart"), ReportDate(query, "dateEnd"));
                default:
                    throw new ApiError(404);
            }
        }

        static void Require(string method, string expected)
        {
            if (!string.Equals(method, expected, StringComparison.OrdinalIgnoreCase))
                throw new ApiError(405);
        }

        object IssueToken(NameValueCollection form)
        {
            var person = form["grant_type"] == "password" ? data.FindLogin(form["username"], form["password"]) : null;
            if (person == null)
                throw new ApiError(400, "invalid_grant", "Неверное имя пользователя или пароль.");
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            tokens[token] = (person.Id, DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds));
            return new { access_token = token, token_type = "bearer", expires_in = TokenLifetimeSeconds };
        }

        PersonRecord Authenticate(string authorization)
        {
            const string scheme = "Bearer ";
            if (authorization == null || !authorization.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
                throw new ApiError(401);
            var token = authorization.Substring(scheme.Length).Trim();
            if (!tokens.TryGetValue(token, out var entry) || entry.Expires < DateTime.UtcNow)
            {
                tokens.Remove(token);
                throw new ApiError(401);
            }
            return data.FindPerson(entry.Person) ?? throw new ApiError(401);
        }

        static int Int(NameValueCollection values, string name)
        {
            if (!int.TryParse(values[name], NumberStyles.Integer, CultureInfo.InvariantCulture, out var value))
                throw ApiError.BadRequest($"Параметр {name} не задан или неверен.");
            return value;
        }

        static DateTime DayOf(NameValueCollection query)
        {
            return TrackerData.MakeDate(Int(query, "year"), Int(query, "month"), Int(query, "day"));
        }

        /// <summary>
        /// "Y-M-D" (or "Y-M" when withDay is false), zero padding optional, e.g. 2026-3-7.
        /// </summary>
        static DateTime DashedDate(string text, bool withDay)
        {
            var parts = (text ?? "").Split('-');
            if (parts.Length != (withDay ? 3 : 2))
                throw ApiError.BadRequest("Неверная дата.");
            var numbers = Array.ConvertAll(parts, ParseNumber);
            return TrackerData.MakeDate(numbers[0], numbers[1], withDay ? numbers[2] : 1);
        }

        /// <summary>
        /// The client sends "M+D+Y", which reads as "M D Y" once the query is decoded.
        /// </summary>
        static DateTime ReportDate(NameValueCollection query, string name)
        {
            var parts = (query[name] ?? "").Split(new[] { ' ', '+' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 3)
                throw ApiError.BadRequest($"Параметр {name} не задан или неверен.");
            var numbers = Array.ConvertAll(parts, ParseNumber);
            return TrackerData.MakeDate(numbers[2], numbers[0], numbers[1]);
        }

        static int ParseNumber(string text)
        {
            if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out var value))
                throw ApiError.BadRequest("Неверная дата.");
            return value;
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: TrackerServer <prefix, e.g. http://127.0.0.1:5080/> <data file>");
                return 2;
            }
            Server.Start(args[0], args[1]);
            Console.Out.WriteLine($"Tracker replacement listening on {args[0]}");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
