// Stand-in for the school's backend: what every path shares (the store, the caller's credentials, the query, JSON replies).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace SchoolServer
{
    public class Api
    {
        public const string Url = "/api/";
        public const string Direct = "/direct/api/";
        public const string Sms = "/sms/api/";

        readonly WebApplication app;

        public Api(WebApplication app, Store store, TextWriter log)
        {
            this.app = app;
            Store = store;
            Log = log;
        }

        public Store Store { get; }

        public TextWriter Log { get; }

        public HashSet<string> Sessions { get; } = new HashSet<string>();

        public Random Random { get; } = new Random();

        public string[] Credentials(HttpRequest request)
        {
            var header = request.Headers.Authorization.ToString();
            if (!header.StartsWith("Basic "))
            {
                return new string[0];
            }
            return Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(':');
        }

        public bool Visitor(HttpRequest request)
        {
            var c = Credentials(request);
            var visitor = Store.Settings;
            return c.Length >= 2 && c[0] == Store.Text(visitor, "VisitorUser") && c[1] == Store.Text(visitor, "VisitorPassword");
        }

        public JsonObject User(HttpRequest request)
        {
            var c = Credentials(request);
            if (c.Length < 4)
            {
                return null;
            }
            var user = Store.Rows("users", ("ECode", c[0]), ("SchoolId", c[3])).FirstOrDefault();
            if (user == null)
            {
                return null;
            }
            var password = Store.Text(user, "Password");
            return c[1] == password || (c[1] == "" && Sessions.Contains(c[3] + "/" + c[0].ToLowerInvariant())) ? user : null;
        }

        public string SaveFile(HttpRequest request, string name, string base64)
        {
            Store.Table("photos").Add(new JsonObject { ["Name"] = name, ["Data"] = base64 });
            return $"{request.Scheme}://{request.Host}/photos/{name}";
        }

        public static string Q(HttpRequest request, string name) => request.Query[name].ToString();

        public static int N(HttpRequest request, string name) => int.TryParse(Q(request, name).Trim('\''), out var n) ? n : 0;

        public static DateTime Day(string text) =>
            DateTime.TryParseExact(text, "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day) ? day : DateTime.MinValue;

        public static IResult Json(JsonNode node) => Results.Text(node?.ToJsonString() ?? "null", "application/json");

        public static IResult List(IEnumerable<JsonObject> rows) => Json(new JsonArray(rows.Select(r => (JsonNode)r.DeepClone()).ToArray()));

        public void Get(string path, Func<HttpRequest, IResult> handler) =>
            app.MapGet(path, (HttpRequest request) => { lock (Store.Lock) { return handler(request); } });

        public void Post(string path, Func<HttpRequest, JsonObject, IResult> handler) =>
            app.MapPost(path, async (HttpRequest request) =>
            {
                var body = await JsonNode.ParseAsync(request.Body) as JsonObject;
                lock (Store.Lock) { return handler(request, body); }
            });

        public IResult AsUser(HttpRequest request, Func<JsonObject, IResult> handler)
        {
            var user = User(request);
            return user == null ? Results.Unauthorized() : handler(user);
        }

        public IResult AsVisitor(HttpRequest request, Func<IResult> handler) => Visitor(request) || User(request) != null ? handler() : Results.Unauthorized();
    }
}
