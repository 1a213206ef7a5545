// Stand-in for the school's backend: each path the app calls, answered from the store and the request.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using static SchoolServer.Api;

namespace SchoolServer
{
    public static class Routes
    {
        public static void Map(WebApplication app, Store store, TextWriter log)
        {
            var api = new Api(app, store, log);

            api.Get(Url + "Student", request =>
            {
                var c = api.Credentials(request);
                if (c.Length < 4)
                {
                    return Results.Unauthorized();
                }
                var user = store.Rows("users", ("ECode", c[0]), ("SchoolId", c[3])).FirstOrDefault();
                if (user == null || Store.Text(user, "Password") != c[1] || !InBranch(user, c[2]))
                {
                    return Results.Unauthorized();
                }
                api.Sessions.Add(c[3] + "/" + c[0].ToLowerInvariant());
                var answer = Store.Copy(user, "Password");
                var school = store.Rows("schools", ("SchoolId", c[3])).FirstOrDefault();
                var device = c.Length > 4 ? c[4].Split('|')[0] : "";
                if (Store.Flag(school, "IsOTP") && Store.Flag(user, "IsStudent")
                    && !store.Rows("devices", ("StudentId", Store.Text(user, "StudentId")), ("DeviceId", device)).Any())
                {
                    var otp = api.Random.Next(1000, 10000).ToString();
                    log.WriteLine($"[sms] {Store.Text(user, "MobileNo")}: your login OTP is {otp}");
                    answer["Categories"] = "OTPSENT" + otp;
                }
                return Json(answer);
            });

            api.Get(Url + "Student/GetLoginFailStatus", request => api.AsVisitor(request, () =>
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

            api.Get(Url + "Student/GetIsOTP", request => api.AsVisitor(request, () =>
                Json(JsonValue.Create(Store.Flag(store.Rows("schools", ("SchoolId", Q(request, "schoolId"))).FirstOrDefault(), "IsOTP")))));

            api.Get(Url + "Branch/GetBranchList", request => api.AsVisitor(request, () =>
                List(store.Rows("branches", ("SchoolId", Q(request, "schoolId"))))));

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

            api.Get(Url + "Marks/GetDeviceIdNew2", request => api.AsUser(request, user => Register(request, "Device registered")));

            api.Get(Url + "Marks/GetDeviceIdOTP", request => api.AsUser(request, user => Register(request, "Device registered with OTP")));

            api.Get(Url + "Marks/GetDeviceIdDelete", request => api.AsVisitor(request, () =>
            {
                var table = store.Table("devices");
                var gone = store.Rows("devices", ("StudentId", Q(request, "studentId")), ("DeviceId", Q(request, "deviceId"))).ToList();
                gone.ForEach(d => table.Remove(d));
                return Results.Text(gone.Count > 0 ? "Device deleted" : "Device not found");
            }));

            api.Get(Url + "NoSignIn/GetNoSignInPage", request => api.AsVisitor(request, () =>
            {
                var page = store.Rows("pages", ("SchoolId", Q(request, "schoolId")), ("PageType", Q(request, "pageType"))).FirstOrDefault();
                return Results.Text(page == null ? "" : "URL`" + Store.Text(page, "Url"));
            }));

            api.Get(Url + "User/GetPasswordUpdate", request => api.AsUser(request, user =>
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

            api.Post(Url + "StudentPhoto", (request, photo) =>
            {
                var owner = store.Rows("users", ("SchoolId", Store.Text(photo, "OrgId")), ("StudentId", Store.Text(photo, "StudentId")))
                    .FirstOrDefault(u => Store.Flag(u, "IsStudent") == (Store.Text(photo, "PType") == "Student"));
                if (owner == null || api.User(request) != owner)
                {
                    photo["result"] = "Photo not saved.";
                    return Json(photo);
                }
                var name = $"{Store.Text(photo, "OrgId")}-{Store.Text(photo, "PType")}-{Store.Text(photo, "StudentId")}{Store.Text(photo, "Extension")}";
                owner["PhotoPath"] = api.SaveFile(request, name, Store.Text(photo, "fileBytes"));
                photo["fileBytes"] = null;
                photo["result"] = "success";
                return Json(photo);
            });

            api.Get("/photos/{name}", request =>
            {
                var photo = store.Rows("photos", ("Name", request.RouteValues["name"])).LastOrDefault();
                return photo == null ? Results.NotFound() : Results.Bytes(Convert.FromBase64String(Store.Text(photo, "Data")), "image/" + Path.GetExtension(Store.Text(photo, "Name")).TrimStart('.'));
            });

            SchoolRoutes.Map(api);
            CommunicationRoutes.Map(api);
            AttendanceRoutes.Map(api);
            FeeRoutes.Map(api);
            LearnRoutes.Map(api);
            GalleryRoutes.Map(api);
        }

        static bool InBranch(JsonObject user, string branch) =>
            string.IsNullOrEmpty(branch) || branch == "0" || Store.Text(user, "CampusId") == branch || Store.Text(user, "Class").Split(',').Contains(branch) && Store.Flag(user, "IsTeacher");
    }
}
