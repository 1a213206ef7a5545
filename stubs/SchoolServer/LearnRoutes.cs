// Stand-in for the school's backend: the learn and live class paths.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;
using static SchoolServer.Api;

namespace SchoolServer
{
    public static class LearnRoutes
    {
        const string TimeFormat = "yyyy/MM/dd HH:mm:ss";

        static DateTime Time(string text) =>
            DateTime.TryParseExact(text, TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var time) ? time : DateTime.MinValue;

        static JsonObject Schedule(Store store, HttpRequest request) =>
            store.Rows("liveSchedules", ("SchoolId", Q(request, "schoolId")), ("schedule_id", N(request, "schedule_Id"))).FirstOrDefault();

        static IEnumerable<JsonObject> ScheduleStudents(Store store, JsonObject schedule) =>
            store.Rows("users", ("SchoolId", Store.Text(schedule, "SchoolId")), ("ClassId", Store.Number(schedule, "cls_id")))
                .Where(u => Store.Flag(u, "IsStudent") && Store.Number(u, "CampusId") == Store.Number(schedule, "CampusId"))
                .Where(u => Store.Number(schedule, "LthreeID") == 0 || Store.Number(u, "LFourId") == Store.Number(schedule, "LthreeID"))
                .OrderBy(u => Store.Text(u, "AdmissionNo"));

        static JsonObject ScheduleReply(Store store, JsonObject s)
        {
            var from = Time(Store.Text(s, "schedule_from"));
            var to = Time(Store.Text(s, "schedule_to"));
            var teacher = store.Rows("users", ("SchoolId", Store.Text(s, "SchoolId")), ("StudentId", Store.Number(s, "emp_id"))).FirstOrDefault();
            var section = store.Rows("sections", ("SchoolId", Store.Text(s, "SchoolId")), ("cls_id", Store.Number(s, "cls_id"))).ToList();
            var sectionName = Store.Number(s, "LthreeID") == 0 ? "All" : Store.Text(section.FirstOrDefault(x => Store.Number(x, "LthreeID") == Store.Number(s, "LthreeID")), "Section");
            return new JsonObject
            {
                ["communication_id"] = Store.Number(s, "schedule_id"),
                ["campusId"] = Store.Number(s, "CampusId"),
                ["emp_id"] = Store.Number(s, "emp_id"),
                ["tdate"] = to.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
                ["title"] = Store.Text(s, "subject"),
                ["fileName"] = Store.Text(teacher, "StudentName"),
                ["content_url"] = Store.Text(section.FirstOrDefault(), "Class") + " - " + sectionName + " (" + Store.Text(teacher, "StudentName") + ")",
                ["content_url_local"] = from.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture) + " - " + to.ToString("HH:mm", CultureInfo.InvariantCulture),
                ["content_ext"] = Store.Text(s, "schedule_from"),
                ["content_thumb_url"] = Store.Text(s, "chat_type"),
                ["message_Id"] = Store.Text(s, "status") == "L" ? Store.Text(s, "live_url") : "",
                ["comm_trans_id"] = Store.Number(s, "channel_id")
            };
        }

        static int SaveSchedule(Store store, HttpRequest request, JsonObject schedule)
        {
            var from = Time(Q(request, "schedule_from"));
            var to = Time(Q(request, "schedule_to"));
            var remarks = Q(request, "remarks").Split('~', 2);
            if (from == DateTime.MinValue || to <= from || remarks.Length < 2)
            {
                return -1;
            }
            var id = schedule == null ? store.NextId("schedule_id", "liveSchedules") : Store.Number(schedule, "schedule_id");
            var busy = store.Rows("liveSchedules", ("SchoolId", Q(request, "schoolId")), ("emp_id", N(request, "empId")))
                .Any(s => Store.Number(s, "schedule_id") != id && Store.Text(s, "status") != "C"
                    && Time(Store.Text(s, "schedule_from")) < to && from < Time(Store.Text(s, "schedule_to")));
            if (busy)
            {
                return -2;
            }
            if (schedule == null)
            {
                schedule = new JsonObject { ["SchoolId"] = Q(request, "schoolId"), ["schedule_id"] = id, ["status"] = "N", ["channel_id"] = 0 };
                store.Table("liveSchedules").Add(schedule);
            }
            schedule["CampusId"] = N(request, "campusId");
            schedule["cls_id"] = N(request, "classId");
            schedule["LthreeID"] = int.TryParse(remarks[0], out var section) ? section : 0;
            schedule["emp_id"] = N(request, "empId");
            schedule["schedule_from"] = from.ToString(TimeFormat, CultureInfo.InvariantCulture);
            schedule["schedule_to"] = to.ToString(TimeFormat, CultureInfo.InvariantCulture);
            schedule["subject"] = Q(request, "subject");
            schedule["chat_type"] = Q(request, "chat_type");
            schedule["url"] = remarks[1];
            if (Store.Text(schedule, "status") == "L")
            {
                schedule["live_url"] = remarks[1];
            }
            return id;
        }

        public static void Map(Api api)
        {
            var store = api.Store;

            api.Get(Url + "eCommunication/GetLearnYoutubeUrl", request => api.AsUser(request, user =>
                Json(JsonValue.Create(Store.Text(store.Rows("learnServers", ("SchoolId", Store.Text(user, "SchoolId"))).FirstOrDefault(), "YoutubeUrl")))));

            api.Get(Url + "Marks/GetSubjectsList2", request => api.AsUser(request, user =>
            {
                var staffId = -N(request, "StudentId");
                var taught = store.Rows("staffClasses", ("Emp_ID", staffId), ("cls_id", N(request, "ClassId"))).Select(t => Store.Number(t, "GroupId")).ToList();
                return List(store.Rows("subjects", ("SchoolId", Q(request, "SchoolId")), ("cls_id", N(request, "ClassId")))
                    .Where(s => staffId <= 0 || taught.Contains(Store.Number(s, "GroupId")))
                    .Select(s => new JsonObject { ["GroupId"] = Store.Number(s, "GroupId"), ["Group_name"] = Store.Text(s, "Group_name") }));
            }));

            api.Get(Url + "eCommunication/GetLearnList", request => api.AsUser(request, user =>
                List(store.Rows("learn", ("SchoolId", Q(request, "schoolId")), ("cls_id", N(request, "ClassId")), ("GroupId", N(request, "SubjectId")))
                    .Where(c => N(request, "CampusId") == 0 || Store.Number(c, "campusId") == N(request, "CampusId"))
                    .OrderBy(c => Time(Store.Text(c, "tdate")))
                    .Select(c =>
                    {
                        var chapter = Store.Copy(c);
                        chapter["tdate"] = SchoolRoutes.IsoDate(Store.Text(c, "tdate"));
                        return chapter;
                    }))));

            api.Get(Url + "Communication/GetStudentLearnViewList", request => api.AsUser(request, user =>
                List(store.Rows("views", ("SchoolId", Q(request, "SchoolId")), ("communication_id", N(request, "CommunicationId")), ("StudentId", N(request, "StudentId")))
                    .Select(v => new JsonObject
                    {
                        ["Student_Id"] = Store.Number(v, "StudentId"),
                        ["Course"] = Time(Store.Text(v, "tDate")).ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                        ["Section"] = Store.Text(v, "message_Id"),
                        ["tDate"] = SchoolRoutes.IsoDate(Store.Text(v, "tDate"))
                    }))));

            api.Get(Url + "LiveClass/GetLiveSchedulesList", request => api.AsUser(request, user =>
                List(store.Rows("liveSchedules", ("SchoolId", Q(request, "schoolId")))
                    .Where(s => N(request, "CampusId") == 0 || Store.Number(s, "CampusId") == N(request, "CampusId"))
                    .Where(s => N(request, "ClassId") == 0 || Store.Number(s, "cls_id") == N(request, "ClassId"))
                    .Where(s => N(request, "SectionId") == 0 || Store.Number(s, "LthreeID") == 0 || Store.Number(s, "LthreeID") == N(request, "SectionId"))
                    .Where(s => (Store.Text(s, "status") == "C") == (Q(request, "status") == "C"))
                    .OrderBy(s => Time(Store.Text(s, "schedule_from")))
                    .Select(s => ScheduleReply(store, s)))));

            api.Get(Url + "LiveClass/GetLiveScheduleSave", request => api.AsUser(request, user =>
                Json(SaveSchedule(store, request, null))));

            api.Get(Url + "LiveClass/GetLiveScheduleEdit", request => api.AsUser(request, user =>
            {
                var schedule = store.Rows("liveSchedules", ("SchoolId", Q(request, "schoolId")), ("schedule_id", N(request, "schedule_id"))).FirstOrDefault();
                return Json(schedule == null || Store.Text(schedule, "status") == "C" ? -1 : SaveSchedule(store, request, schedule));
            }));

            api.Get(Url + "LiveClass/GetChannelList", request => api.AsUser(request, user =>
                List(store.Rows("liveChannels", ("SchoolId", Q(request, "schoolId")), ("CampusId", N(request, "campusId")))
                    .Select(c => new JsonObject { ["cls_id"] = Store.Number(c, "ChannelId"), ["Lone"] = Store.Text(c, "Name"), ["CategoryName"] = Store.Text(c, "Code") }))));

            api.Get(Url + "LiveClass/GetLiveChannelStart", request => api.AsUser(request, user =>
            {
                var schedule = Schedule(store, request);
                if (schedule == null || Store.Text(schedule, "status") == "C")
                {
                    return Json(-1);
                }
                var channel = N(request, "channelId");
                var code = Q(request, "channelCode");
                if (channel > 0 && (!store.Rows("liveChannels", ("SchoolId", Q(request, "schoolId")), ("ChannelId", channel)).Any()
                    || store.Rows("liveSchedules", ("SchoolId", Q(request, "schoolId")), ("status", "L"), ("channel_id", channel)).Any(s => s != schedule)))
                {
                    return Json(-2);
                }
                schedule["status"] = "L";
                schedule["channel_id"] = channel;
                schedule["live_url"] = code == "" ? Store.Text(schedule, "url") : code;
                schedule["started"] = SchoolRoutes.Now;
                return Json(Store.Number(schedule, "schedule_id"));
            }));

            api.Get(Url + "LiveClass/GetLiveChannelStop", request => api.AsUser(request, user =>
            {
                var schedule = Schedule(store, request);
                if (schedule == null || Store.Text(schedule, "status") == "C")
                {
                    return Json(-1);
                }
                schedule["status"] = "C";
                schedule["stopped"] = SchoolRoutes.Now;
                return Json(Store.Number(schedule, "schedule_id"));
            }));

            api.Get(Url + "LiveClass/GetLiveChannelScheduleStart", request => api.AsUser(request, user =>
            {
                var schedule = Schedule(store, request);
                if (schedule == null || Store.Text(schedule, "status") != "L")
                {
                    return Json(-1);
                }
                store.Table("liveJoins").Add(new JsonObject
                {
                    ["SchoolId"] = Q(request, "schoolId"),
                    ["schedule_id"] = Store.Number(schedule, "schedule_id"),
                    ["StudentId"] = N(request, "studentId"),
                    ["tDate"] = SchoolRoutes.Now
                });
                return Json(Store.Number(schedule, "schedule_id"));
            }));

            api.Get(Url + "LiveClass/GetLiveStudentsList", request => api.AsUser(request, user =>
            {
                var schedule = store.Rows("liveSchedules", ("SchoolId", Q(request, "SchoolId")), ("schedule_id", N(request, "ScheduleId"))).FirstOrDefault();
                if (schedule == null)
                {
                    return List(new JsonObject[0]);
                }
                return List(ScheduleStudents(store, schedule).Select(s =>
                {
                    var report = SchoolRoutes.Report(s);
                    var joined = store.Rows("liveJoins", ("schedule_id", Store.Number(schedule, "schedule_id")), ("StudentId", Store.Number(s, "StudentId"))).LastOrDefault();
                    report["Mother_Name"] = joined == null ? "N" : "Y";
                    if (joined != null)
                    {
                        report["tDate"] = SchoolRoutes.IsoDate(Store.Text(joined, "tDate"));
                    }
                    return report;
                }));
            }));
        }
    }
}
