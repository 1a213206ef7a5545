// Stand-in for the school's backend: each path the app calls, answered from the store and the request.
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
    public static class Routes
    {
        const string Api = "/api/";

        public static void Map(WebApplication app, Store store, TextWriter log)
        {
            var sessions = new HashSet<string>();
            var random = new Random();

            string[] Credentials(HttpRequest request)
            {
                var header = request.Headers.Authorization.ToString();
                if (!header.StartsWith("Basic "))
                {
                    return new string[0];
                }
                return Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(':');
            }

            bool Visitor(HttpRequest request)
            {
                var c = Credentials(request);
                var visitor = store.Settings;
                return c.Length >= 2 && c[0] == Store.Text(visitor, "VisitorUser") && c[1] == Store.Text(visitor, "VisitorPassword");
            }

            JsonObject User(HttpRequest request)
            {
                var c = Credentials(request);
                if (c.Length < 4)
                {
                    return null;
                }
                var user = store.Rows("users", ("ECode", c[0]), ("SchoolId", c[3])).FirstOrDefault();
                if (user == null)
                {
                    return null;
                }
                var password = Store.Text(user, "Password");
                return c[1] == password || (c[1] == "" && sessions.Contains(c[3] + "/" + c[0].ToLowerInvariant())) ? user : null;
            }

            string Q(HttpRequest request, string name) => request.Query[name].ToString();

            IResult Json(JsonNode node) => Results.Text(node?.ToJsonString() ?? "null", "application/json");

            void Get(string path, Func<HttpRequest, IResult> handler) =>
                app.MapGet(path, (HttpRequest request) => { lock (store.Lock) { return handler(request); } });

            void Post(string path, Func<HttpRequest, JsonObject, IResult> handler) =>
                app.MapPost(path, async (HttpRequest request) =>
                {
                    var body = await JsonNode.ParseAsync(request.Body) as JsonObject;
                    lock (store.Lock) { return handler(request, body); }
                });

            IResult AsUser(HttpRequest request, Func<JsonObject, IResult> handler)
            {
                var user = User(request);
                return user == null ? Results.Unauthorized() : handler(user);
            }

            IResult AsVisitor(HttpRequest request, Func<IResult> handler) => Visitor(request) || User(request) != null ? handler() : Results.Unauthorized();

            Get(Api + "Student", request =>
            {
                var c = Credentials(request);
                if (c.Length < 4)
                {
                    return Results.Unauthorized();
                }
                var user = store.Rows("users", ("ECode", c[0]), ("SchoolId", c[3])).FirstOrDefault();
                if (user == null || Store.Text(user, "Password") != c[1] || !InBranch(user, c[2]))
                {
                    return Results.Unauthorized();
                }
                sessions.Add(c[3] + "/" + c[0].ToLowerInvariant());
                var answer = Store.Copy(user, "Password");
                var school = store.Rows("schools", ("SchoolId", c[3])).FirstOrDefault();
                var device = c.Length > 4 ? c[4].Split('|')[0] : "";
                if (Store.Flag(school, "IsOTP") && Store.Flag(user, "IsStudent")
                    && !store.Rows("devices", ("StudentId", Store.Text(user, "StudentId")), ("DeviceId", device)).Any())
                {
                    var otp = random.Next(1000, 10000).ToString();
                    log.WriteLine($"[sms] {Store.Text(user, "MobileNo")}: your login OTP is {otp}");
                    answer["Categories"] = "OTPSENT" + otp;
                }
                return Json(answer);
            });

            Get(Api + "Student/GetLoginFailStatus", request => AsVisitor(request, () =>
            {
                var user = store.Rows("users", ("ECode", Q(request, "UserName")), ("SchoolId", Q(request, "schoolId"))).FirstOrDefault();
                string message;
                if (user == null)
                {
                    message = "User name not found";
                }
                else if (Store.Text(user, "Password") != Q(request, "Password"))
                {
                    message = "Wrong password";
                }
                else if (!InBranch(user, Q(request, "Campus")))
                {
                    message = "User not in this branch";
                }
                else
                {
                    message = "Login failed";
                }
                return Json(JsonValue.Create(message));
            }));

            Get(Api + "Student/GetIsOTP", request => AsVisitor(request, () =>
                Json(JsonValue.Create(Store.Flag(store.Rows("schools", ("SchoolId", Q(request, "schoolId"))).FirstOrDefault(), "IsOTP")))));

            Get(Api + "Branch/GetBranchList", request => AsVisitor(request, () =>
                Json(new JsonArray(store.Rows("branches", ("SchoolId", Q(request, "schoolId"))).Select(b => (JsonNode)b.DeepClone()).ToArray()))));

            Get(Api + "eCommunication/GetMessageCategoryList", request => AsUser(request, user =>
                Json(new JsonArray(store.Rows("categories", ("SchoolId", Q(request, "schoolId"))).Select(c => (JsonNode)c.DeepClone()).ToArray()))));

            Get(Api + "eCommunication/GetStudentCategoryList", request => AsUser(request, user =>
                Json(new JsonArray(store.Rows("categories", ("SchoolId", Q(request, "schoolId"))).Select(c => (JsonNode)c.DeepClone()).ToArray()))));

            IResult Register(HttpRequest request, string answer)
            {
                store.Table("devices").Add(new JsonObject
                {
                    ["SchoolId"] = Q(request, "schoolId"),
                    ["StudentId"] = Q(request, "studentId"),
                    ["DeviceId"] = Q(request, "deviceId"),
                    ["Platform"] = Q(request, "devicePlatform"),
                    ["Info"] = Q(request, "deviceInfo")
                });
                return Results.Text(answer);
            }

            Get(Api + "Marks/GetDeviceIdNew2", request => AsUser(request, user => Register(request, "Device registered")));

            Get(Api + "Marks/GetDeviceIdOTP", request => AsUser(request, user => Register(request, "Device registered with OTP")));

            Get(Api + "Marks/GetDeviceIdDelete", request => AsVisitor(request, () =>
            {
                var table = store.Table("devices");
                var gone = store.Rows("devices", ("StudentId", Q(request, "studentId")), ("DeviceId", Q(request, "deviceId"))).ToList();
                gone.ForEach(d => table.Remove(d));
                return Results.Text(gone.Count > 0 ? "Device deleted" : "Device not found");
            }));

            Get(Api + "NoSignIn/GetNoSignInPage", request => AsVisitor(request, () =>
            {
                var page = store.Rows("pages", ("SchoolId", Q(request, "schoolId")), ("PageType", Q(request, "pageType"))).FirstOrDefault();
                return Results.Text(page == null ? "" : "URL`" + Store.Text(page, "Url"));
            }));

            IResult Receipts(HttpRequest request, JsonObject user, string table)
            {
                if (!Store.Flag(user, "IsAdmin") || Store.Text(user, "StudentId") != Q(request, "studentId"))
                {
                    return Results.Unauthorized();
                }
                var from = Day(Q(request, "fromDate"));
                var to = Day(Q(request, "toDate"));
                var paid = store.Rows(table, ("SchoolId", Q(request, "schoolId")))
                    .Where(r => Day(Store.Text(r, "ReceiptDate")) >= from && Day(Store.Text(r, "ReceiptDate")) <= to)
                    .Select(r => (JsonNode)r.DeepClone())
                    .ToList();
                var total = paid.Sum(r => decimal.Parse(Store.Text((JsonObject)r, "Amount"), CultureInfo.InvariantCulture));
                paid.Add(new JsonObject { ["ReceiptNo"] = "Total Paid", ["Amount"] = total.ToString(CultureInfo.InvariantCulture) });
                return Json(new JsonObject { ["PaidList"] = new JsonArray(paid.ToArray()), ["DuesList"] = new JsonArray() });
            }

            Get(Api + "AdminFee/GetManagementFeeCollList", request => AsUser(request, user => Receipts(request, user, "feeReceipts")));

            Get(Api + "AdminFee/GetManagementStoreCollList", request => AsUser(request, user => Receipts(request, user, "storeReceipts")));

            Get(Api + "AdminFee/GetManagementFeeDueList", request => AsUser(request, user =>
            {
                if (!Store.Flag(user, "IsAdmin"))
                {
                    return Results.Unauthorized();
                }
                var asOn = Day(Q(request, "toDate"));
                var dues = store.Rows("feeDues", ("SchoolId", Q(request, "schoolId")))
                    .Where(d => Day(Store.Text(d, "DueDate")) <= asOn)
                    .GroupBy(d => Store.Text(d, "StudentId"))
                    .Select(g => (JsonNode)new JsonObject
                    {
                        ["ReceiptNo"] = Store.Text(store.Rows("users", ("StudentId", g.Key)).FirstOrDefault(), "StudentName"),
                        ["Amount"] = g.Sum(d => decimal.Parse(Store.Text(d, "Balance"), CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture)
                    })
                    .ToArray();
                return Json(new JsonObject { ["PaidList"] = new JsonArray(dues), ["DuesList"] = new JsonArray() });
            }));

            Get(Api + "GPSLogs/GetBus_DeviceId_New", request => AsUser(request, user =>
            {
                var device = Store.Text(user, "GpsDeviceId");
                return Results.Text(Q(request, "pwd") == Store.Text(user, "Password") ? device : device + "|ReLogin");
            }));

            Get(Api + "User/GetPasswordUpdate", request => AsUser(request, user =>
            {
                var id = int.Parse(Q(request, "studentId"));
                var staff = id < 0;
                var owner = store.Rows("users", ("SchoolId", Q(request, "schoolId")), ("StudentId", Math.Abs(id)))
                    .FirstOrDefault(u => Store.Flag(u, "IsStudent") != staff);
                if (owner != user)
                {
                    return Results.Text("You can change only your own password");
                }
                if (Store.Text(owner, "Password") != Q(request, "OldPassword"))
                {
                    return Results.Text("Old password is wrong");
                }
                owner["Password"] = Q(request, "NewPassword");
                return Results.Text("Password changed successfully");
            }));

            Post(Api + "StudentPhoto", (request, photo) =>
            {
                var owner = store.Rows("users", ("SchoolId", Store.Text(photo, "OrgId")), ("StudentId", Store.Text(photo, "StudentId")))
                    .FirstOrDefault(u => Store.Flag(u, "IsStudent") == (Store.Text(photo, "PType") == "Student"));
                if (owner == null || User(request) != owner)
                {
                    photo["result"] = "Photo not saved.";
                    return Json(photo);
                }
                var name = $"{Store.Text(photo, "OrgId")}-{Store.Text(photo, "PType")}-{Store.Text(photo, "StudentId")}{Store.Text(photo, "Extension")}";
                store.Table("photos").Add(new JsonObject { ["Name"] = name, ["Data"] = Store.Text(photo, "fileBytes") });
                owner["PhotoPath"] = $"{request.Scheme}://{request.Host}/photos/{name}";
                photo["fileBytes"] = null;
                photo["result"] = "success";
                return Json(photo);
            });

            Get(Api + "VideoGallery/GetVideosList", request => AsUser(request, user =>
                Json(new JsonArray(store.Rows("videos", ("OrgId", Q(request, "OrgId")), ("CampusId", Q(request, "CampusId"))).Select(v => (JsonNode)v.DeepClone()).ToArray()))));

            Get(Api + "PhotoTypes/GetPhotoTypesList", request => AsUser(request, user =>
                Json(new JsonArray(store.Rows("photoTypes", ("OrgId", Q(request, "OrgId")), ("CampusId", Q(request, "CampusId"))).Select(t => (JsonNode)t.DeepClone()).ToArray()))));

            Get("/photos/{name}", request =>
            {
                var photo = store.Rows("photos", ("Name", request.RouteValues["name"])).LastOrDefault();
                return photo == null ? Results.NotFound() : Results.Bytes(Convert.FromBase64String(Store.Text(photo, "Data")), "image/" + Path.GetExtension(Store.Text(photo, "Name")).TrimStart('.'));
            });
        }

        static bool InBranch(JsonObject user, string branch) =>
            string.IsNullOrEmpty(branch) || branch == "0" || Store.Text(user, "CampusId") == branch || Store.Text(user, "Class").Split(',').Contains(branch) && Store.Flag(user, "IsTeacher");

        static DateTime Day(string text) =>
            DateTime.TryParseExact(text, "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day) ? day : DateTime.MinValue;
    }
}
