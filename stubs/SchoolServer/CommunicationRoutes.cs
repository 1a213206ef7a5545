// Stand-in for the school's backend: the communication and home work paths.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;
using static SchoolServer.Api;

namespace SchoolServer
{
    public static class CommunicationRoutes
    {
        static readonly string[] Local = { "fileBytes", "content_url_local", "content_thumb_url_local", "isDownload", "isRead", "isReadUpload", "remarks1", "remarks2", "remarks3", "EnableButton", "message_Id" };

        static DateTime Date(string text) =>
            DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : DateTime.MinValue;

        static string Stamp(DateTime date) => date.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);

        static string[] Recipients(JsonObject c) => Store.Text(c, "students").Split(',', StringSplitOptions.RemoveEmptyEntries);

        static bool For(JsonObject c, int studentId) => Recipients(c).Contains(studentId.ToString());

        static bool TwoWay(JsonObject c) => Store.Text(c, "kind") == "twoway";

        static string Absolute(HttpRequest request, string url) => url.StartsWith("/") ? $"{request.Scheme}://{request.Host}{url}" : url;

        static IEnumerable<JsonObject> Flat(HttpRequest request, JsonObject c) =>
            (c["Attachments"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().OrderBy(a => Store.Number(a, "slno")).Select(a =>
            {
                var row = Store.Copy(a);
                foreach (var field in new[] { "communication_id", "category_Id", "campusId", "emp_id", "title", "students" })
                {
                    row[field] = c[field]?.DeepClone();
                }
                row["tdate"] = SchoolRoutes.IsoDate(Store.Text(c, "tdate"));
                row["content_url"] = Absolute(request, Store.Text(a, "content_url"));
                row["content_thumb_url"] = Absolute(request, Store.Text(a, "content_thumb_url"));
                row["isRead"] = "N";
                return row;
            });

        static JsonArray Keep(Api api, HttpRequest request, int id, JsonObject body)
        {
            var kept = new JsonArray();
            foreach (var a in (body["Attachments"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            {
                var row = Store.Copy(a, Local);
                var slno = Store.Number(a, "slno");
                row["communication_id"] = id;
                row["comm_trans_id"] = id * 100 + slno;
                var bytes = Store.Text(a, "fileBytes");
                if (bytes != "")
                {
                    row["content_url"] = api.SaveFile(request, $"comm-{id}-{slno}{Store.Text(a, "content_ext").ToLowerInvariant()}", bytes);
                    row["content_thumb_url"] = Store.Text(a, "content_type") == "Image" ? Store.Text(row, "content_url") : "";
                    row["fileName"] = Path.GetFileName(Store.Text(a, "fileName"));
                }
                kept.Add(row);
            }
            return kept;
        }

        static string StatusName(string status) =>
            status == "Y" || status == "R" ? "Read" : status == "S" ? "Submitted" : status == "C" ? "Completed" : "Pending";

        public static void Map(Api api)
        {
            var store = api.Store;
            var log = api.Log;

            foreach (var a in store.Rows("communications").SelectMany(c => (c["Attachments"] as JsonArray ?? new JsonArray()).OfType<JsonObject>()).Where(a => a["Data"] != null).ToList())
            {
                store.Table("photos").Add(new JsonObject { ["Name"] = Path.GetFileName(Store.Text(a, "content_url")), ["Data"] = Store.Text(a, "Data") });
                a.Remove("Data");
            }

            JsonObject Comm(HttpRequest request, string field) =>
                store.Rows("communications", ("communication_id", N(request, field))).FirstOrDefault();

            int NextId() => store.NextId("communication_id", "communications", "learn", "replies");

            JsonObject Person(object id, bool student) =>
                store.Rows("users", ("StudentId", id)).FirstOrDefault(u => Store.Flag(u, "IsStudent") == student);

            string Category(JsonObject c) => Store.Text(store.Rows("categories", ("category_Id", Store.Text(c, "category_Id"))).FirstOrDefault(), "category");

            void Push(JsonObject c, string student)
            {
                var id = Store.Number(c, "communication_id");
                var message = $"m{id}-{student}";
                store.Table("notifications").Add(new JsonObject
                {
                    ["SchoolId"] = Store.Text(c, "SchoolId"),
                    ["message_Id"] = message,
                    ["StudentId"] = int.Parse(student),
                    ["category_Id"] = Store.Number(c, "category_Id"),
                    ["communication_id"] = id
                });
                log.WriteLine($"[push] {Store.Text(Person(student, true), "MobileNo")}: {Category(c)} - {Store.Text(c, "title")} (message {message})");
            }

            JsonObject View(JsonObject c)
            {
                var id = Store.Number(c, "communication_id");
                var recipients = Recipients(c);
                var read = recipients.Select(s => Store.Text(SchoolRoutes.Status(store, id, int.Parse(s)), "status")).Count(s => s != "" && s != "N");
                var sent = Store.Text(c, "approved") == "N" ? 0 : recipients.Length;
                var classes = recipients.Select(s => Person(s, true)).Where(u => u != null).Select(u => Store.Text(u, "Class") + "-" + Store.Text(u, "Section")).Distinct();
                return new JsonObject
                {
                    ["communication_id"] = id,
                    ["category_Id"] = Store.Number(c, "category_Id"),
                    ["category"] = Category(c),
                    ["tdate"] = SchoolRoutes.IsoDate(Store.Text(c, "tdate")),
                    ["title"] = Store.Text(c, "title"),
                    ["campusId"] = Store.Number(c, "campusId"),
                    ["emp_id"] = Store.Number(c, "emp_id"),
                    ["employee"] = Store.Text(Person(Store.Text(c, "emp_id"), false), "StudentName"),
                    ["NoofStudents"] = recipients.Length.ToString(),
                    ["NoofSent"] = sent.ToString(),
                    ["NoofRead"] = read.ToString(),
                    ["NoofUnRead"] = (sent == 0 ? 0 : sent - read).ToString(),
                    ["Course"] = string.Join(", ", classes)
                };
            }

            IResult Saved(JsonObject row)
            {
                var reply = Store.Copy(row, "approved", "kind", "hw_id", "role", "StudentId");
                reply["tdate"] = SchoolRoutes.IsoDate(Store.Text(row, "tdate"));
                reply["result"] = "success";
                return Json(reply);
            }

            IEnumerable<JsonObject> Sent(HttpRequest request) =>
                store.Rows("communications", ("SchoolId", Q(request, "schoolId")))
                    .Where(c => !TwoWay(c) && (N(request, "categoryId") == 0 || Store.Number(c, "category_Id") == N(request, "categoryId")))
                    .OrderByDescending(c => Date(Store.Text(c, "tdate")));

            IResult Send(HttpRequest request, JsonObject body, JsonObject user, bool twoWay)
            {
                var id = NextId();
                var row = new JsonObject
                {
                    ["SchoolId"] = Store.Text(user, "SchoolId"),
                    ["communication_id"] = id,
                    ["category_Id"] = Store.Number(body, "category_Id"),
                    ["campusId"] = Store.Number(body, "campusId"),
                    ["emp_id"] = Store.Number(user, "StudentId"),
                    ["tdate"] = twoWay ? SchoolRoutes.Now : Stamp(Date(Store.Text(body, "tdate"))),
                    ["title"] = Store.Text(body, "title"),
                    ["students"] = Store.Text(body, "students"),
                    ["approved"] = twoWay ? "Y" : "N"
                };
                if (twoWay)
                {
                    row["kind"] = "twoway";
                }
                row["Attachments"] = Keep(api, request, id, body);
                store.Table("communications").Add(row);
                if (!twoWay)
                {
                    log.WriteLine($"[comm] {id} {Category(row)} - {Store.Text(row, "title")} for {Recipients(row).Length} students, waiting for approval");
                }
                else if (!Store.Flag(user, "IsStudent"))
                {
                    Recipients(row).ToList().ForEach(s => Push(row, s));
                }
                return Saved(row);
            }

            api.Post(Direct + "eCommunication", (request, body) => api.AsUser(request, user => Send(request, body, user, false)));

            api.Post(Direct + "eCommunicationStudent", (request, body) => api.AsUser(request, user => Send(request, body, user, true)));

            api.Post(Direct + "eCommunicationStatus", (request, body) => api.AsUser(request, user =>
            {
                var hw = store.Rows("communications", ("communication_id", Store.Number(body, "campusId"))).FirstOrDefault();
                if (hw == null)
                {
                    return Json(new JsonObject { ["result"] = "Home work not found." });
                }
                var id = NextId();
                var student = Store.Number(body, "students");
                var row = new JsonObject
                {
                    ["SchoolId"] = Store.Text(user, "SchoolId"),
                    ["communication_id"] = id,
                    ["hw_id"] = Store.Number(hw, "communication_id"),
                    ["category_Id"] = Store.Number(hw, "category_Id"),
                    ["campusId"] = Store.Number(hw, "campusId"),
                    ["emp_id"] = Store.Number(user, "StudentId"),
                    ["StudentId"] = student,
                    ["students"] = student.ToString(),
                    ["role"] = Store.Text(body, "title"),
                    ["tdate"] = SchoolRoutes.Now,
                    ["title"] = Store.Text(hw, "title"),
                    ["Attachments"] = Keep(api, request, id, body)
                };
                store.Table("replies").Add(row);
                if (Store.Flag(user, "IsStudent"))
                {
                    var status = SchoolRoutes.Status(store, Store.Number(hw, "communication_id"), student);
                    var submits = Store.Number(status, "submits") + 1;
                    status = SchoolRoutes.SetStatus(store, Store.Text(user, "SchoolId"), Store.Number(hw, "communication_id"), student, Store.Text(status, "status") == "C" ? "C" : "S");
                    status["submits"] = submits;
                }
                else
                {
                    Push(hw, student.ToString());
                }
                return Saved(row);
            }));

            api.Get(Url + "eCommunication/GetMessageList2", request => api.AsUser(request, user =>
            {
                var since = Date(Q(request, "tdate"));
                var staff = !Store.Flag(user, "IsStudent") && Store.Number(user, "StudentId") == N(request, "studentId");
                return List(store.Rows("communications", ("SchoolId", Q(request, "schoolId")), ("category_Id", N(request, "categoryId")))
                    .Where(c => (staff ? !TwoWay(c) && Store.Number(c, "emp_id") == N(request, "studentId") : Store.Text(c, "approved") != "N" && For(c, N(request, "studentId")))
                        && Date(Store.Text(c, "tdate")) > since)
                    .OrderBy(c => Date(Store.Text(c, "tdate")))
                    .SelectMany(c => Flat(request, c)));
            }));

            api.Get(Url + "eCommunication/GetMessageList3", request => api.AsUser(request, user =>
                List(store.Rows("communications", ("SchoolId", Q(request, "schoolId")), ("category_Id", N(request, "categoryId")))
                    .Where(c => Store.Text(c, "approved") != "N" && For(c, N(request, "studentId")) && Date(Store.Text(c, "tdate")) >= Date(Q(request, "tdate")))
                    .OrderByDescending(c => Date(Store.Text(c, "tdate")))
                    .SelectMany(c => Flat(request, c)))));

            api.Get(Url + "eCommunication/GetMessageList4", request => api.AsUser(request, user =>
                List(Sent(request).Where(c => Store.Number(c, "emp_id") == Math.Abs(N(request, "studentId")) && Date(Store.Text(c, "tdate")) >= Date(Q(request, "tdate")))
                    .SelectMany(c => Flat(request, c)))));

            api.Get(Url + "eCommunication/GetHomeWorkSubmitList", request => api.AsUser(request, user =>
                List(store.Rows("replies", ("hw_id", N(request, "communication_id")), ("StudentId", N(request, "studentId")))
                    .OrderBy(r => Date(Store.Text(r, "tdate")))
                    .SelectMany(r => Flat(request, r)))));

            api.Get(Url + "eCommunication/GetStatus_Update", request => api.AsUser(request, user =>
            {
                var id = N(request, "communication_id");
                var student = N(request, "studentId");
                var status = Q(request, "status");
                var submits = Store.Number(SchoolRoutes.Status(store, id, student), "submits");
                SchoolRoutes.SetStatus(store, Q(request, "schoolId"), id, student, status == "N" && submits > 0 ? "S" : status);
                return Results.Text("1");
            }));

            api.Get(Url + "eCommunication/GetStatus_Update_TwoWay", request => api.AsUser(request, user =>
            {
                var student = N(request, "studentId");
                foreach (var c in store.Rows("communications", ("category_Id", N(request, "category_id"))).Where(c => TwoWay(c) && For(c, student)
                    && Store.Number(c, "communication_id") <= N(request, "communication_id") && Store.Number(c, "emp_id") != Store.Number(user, "StudentId")).ToList())
                {
                    SchoolRoutes.SetStatus(store, Q(request, "schoolId"), Store.Number(c, "communication_id"), student, Q(request, "status"));
                }
                return Results.Text("1");
            }));

            api.Get(Direct + "eCommunication/GetSentList", request => api.AsUser(request, user =>
                List(Sent(request).Where(c => Store.Number(c, "emp_id") == N(request, "empId")).Select(View))));

            api.Get(Direct + "eCommunication/GetSentList_NotApprove", request => api.AsUser(request, user =>
            {
                var classes = Q(request, "classIds").Split(',', StringSplitOptions.RemoveEmptyEntries);
                return List(Sent(request).Where(c => Store.Text(c, "approved") == "N"
                    && Recipients(c).Any(s => classes.Contains(Store.Text(Person(s, true), "ClassId")))).Select(View));
            }));

            api.Get(Url + "Communication/GetStaffClassSectionApproveList", request => api.AsUser(request, user =>
            {
                var waiting = store.Rows("communications", ("SchoolId", Q(request, "schoolId"))).Where(c => Store.Text(c, "approved") == "N")
                    .SelectMany(Recipients).Select(s => Store.Number(Person(s, true), "LFourId")).ToList();
                return List(SchoolRoutes.StaffSections(store, user, request).Where(s => waiting.Contains(Store.Number(s, "LthreeID"))).Select(s => new JsonObject
                {
                    ["cls_id"] = Store.Number(s, "cls_id"),
                    ["LThree"] = Store.Text(s, "Class"),
                    ["LthreeID"] = Store.Number(s, "LthreeID"),
                    ["Ltwo"] = Store.Text(s, "Section")
                }));
            }));

            api.Get(Url + "eCommunication/GetCommunicationList", request => api.AsUser(request, user =>
            {
                var c = Comm(request, "communicationId");
                return List(c == null ? Enumerable.Empty<JsonObject>() : Flat(request, c));
            }));

            api.Get(Url + "eCommunication/GetCommStudentsList", request => api.AsUser(request, user =>
            {
                var c = Comm(request, "communicationId");
                var id = N(request, "communicationId");
                return List(Recipients(c).Select(s => Person(s, true)).Where(u => u != null).Select(u =>
                {
                    var status = SchoolRoutes.Status(store, id, Store.Number(u, "StudentId"));
                    return new JsonObject
                    {
                        ["communication_id"] = id,
                        ["campus"] = Store.Text(u, "AdmissionNo"),
                        ["employee"] = Store.Text(u, "StudentName"),
                        ["title"] = StatusName(Store.Text(status, "status")),
                        ["tdate"] = SchoolRoutes.IsoDate(status == null ? Store.Text(c, "tdate") : Store.Text(status, "tDate"))
                    };
                }));
            }));

            api.Get(Url + "eCommunication/GetCommunicationApprove", request => api.AsUser(request, user =>
            {
                var ids = Q(request, "communication_ids").Split(',', StringSplitOptions.RemoveEmptyEntries);
                var approved = store.Rows("communications", ("SchoolId", Q(request, "schoolId"))).Where(c => ids.Contains(Store.Text(c, "communication_id"))).ToList();
                foreach (var c in approved)
                {
                    c["approved"] = Q(request, "status");
                    if (Q(request, "status") == "Y")
                    {
                        Recipients(c).ToList().ForEach(s => Push(c, s));
                    }
                }
                return Results.Text(approved.Count > 0 ? "Success" : "Communication not found");
            }));

            api.Get(Url + "eCommunication/GetCommunicationIdDel", request => api.AsUser(request, user =>
            {
                var c = Comm(request, "communication_id");
                if (c == null)
                {
                    return Results.Text("Communication not found");
                }
                if (Store.Number(c, "emp_id") != Store.Number(user, "StudentId") && !Store.Flag(user, "IsAdmin"))
                {
                    return Results.Text("Only the sender can delete it");
                }
                var attachments = c["Attachments"] as JsonArray;
                var trans = N(request, "comm_trans_id");
                attachments?.OfType<JsonObject>().Where(a => Store.Number(a, "comm_trans_id") == trans).ToList().ForEach(a => attachments.Remove(a));
                if (trans == 0 || attachments == null || attachments.Count == 0)
                {
                    store.Table("communications").Remove(c);
                }
                log.WriteLine($"[comm] {Store.Text(c, "communication_id")} {(trans == 0 ? "deleted" : "lost attachment " + trans)}");
                return Results.Text("Success");
            }));

            api.Get(Url + "eCommunication/GetNotificationInfo", request => api.AsUser(request, user =>
            {
                var n = store.Rows("notifications", ("SchoolId", Q(request, "schoolId")), ("message_Id", Q(request, "message_id"))).FirstOrDefault();
                return Results.Text(n == null ? "" : $"{Store.Text(n, "StudentId")},{Store.Text(n, "category_Id")},{Store.Text(n, "communication_id")}");
            }));

            api.Get(Url + "eCommunication/GetMessageCategoryList", request => api.AsUser(request, user =>
                List(store.Rows("categories", ("SchoolId", Q(request, "schoolId"))))));

            api.Get(Url + "eCommunication/GetStudentCategoryList", request => api.AsUser(request, user =>
                List(store.Rows("categories", ("SchoolId", Q(request, "schoolId"))))));
        }
    }
}
