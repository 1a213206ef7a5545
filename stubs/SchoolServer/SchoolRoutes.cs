// Stand-in for the school's backend: the classes, sections, staff and students that every area's pages pick from, and each student's status on a communication.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;
using static SchoolServer.Api;

namespace SchoolServer
{
    public static class SchoolRoutes
    {
        public static string Now => DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);

        public static string IsoDate(string text) =>
            DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) : null;

        public static IEnumerable<JsonObject> Sections(Store store, HttpRequest request) =>
            store.Rows("sections", ("SchoolId", Q(request, "schoolId"))).Where(s => N(request, "campusId") == 0 || Store.Number(s, "CampusId") == N(request, "campusId"));

        public static IEnumerable<JsonObject> StaffSections(Store store, JsonObject user, HttpRequest request)
        {
            var sections = Sections(store, request);
            if (Store.Flag(user, "IsAdmin"))
            {
                return sections;
            }
            var taught = store.Rows("staffClasses", ("Emp_ID", Math.Abs(N(request, "empId")))).Select(t => Store.Number(t, "LthreeID")).ToList();
            return sections.Where(s => taught.Contains(Store.Number(s, "LthreeID")));
        }

        public static IEnumerable<JsonObject> Students(Store store, HttpRequest request)
        {
            var classes = Q(request, "ClassIds").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).ToList();
            return store.Rows("users", ("SchoolId", Q(request, "SchoolId")))
                .Where(u => Store.Flag(u, "IsStudent"))
                .Where(u => N(request, "CampusId") == 0 || Store.Number(u, "CampusId") == N(request, "CampusId"))
                .Where(u => classes.Count == 0 || classes.Contains(Store.Text(u, "ClassId")))
                .Where(u => N(request, "LFourId") == 0 || Store.Number(u, "LFourId") == N(request, "LFourId"))
                .OrderBy(u => Store.Text(u, "AdmissionNo"));
        }

        public static JsonObject Report(JsonObject student) => new JsonObject
        {
            ["Student_Id"] = Store.Number(student, "StudentId"),
            ["Admission_No"] = Store.Text(student, "AdmissionNo"),
            ["Student_Name"] = Store.Text(student, "StudentName"),
            ["Gender"] = Store.Text(student, "Gender"),
            ["Perf_Contact"] = Store.Text(student, "MobileNo"),
            ["Course"] = Store.Text(student, "Class"),
            ["Section"] = Store.Text(student, "Section"),
            ["Father_Name"] = Store.Text(student, "FatherName"),
            ["Mother_Name"] = Store.Text(student, "MotherName"),
            ["Roll_No"] = Store.Text(student, "RollNo")
        };

        public static JsonObject Status(Store store, int communicationId, int studentId) =>
            store.Rows("commStatus", ("communication_id", communicationId), ("StudentId", studentId)).FirstOrDefault();

        public static JsonObject SetStatus(Store store, string schoolId, int communicationId, int studentId, string status)
        {
            var row = Status(store, communicationId, studentId);
            if (row == null)
            {
                row = new JsonObject { ["SchoolId"] = schoolId, ["communication_id"] = communicationId, ["StudentId"] = studentId, ["submits"] = 0 };
                store.Table("commStatus").Add(row);
            }
            row["status"] = status;
            row["tDate"] = Now;
            return row;
        }

        public static void Map(Api api)
        {
            var store = api.Store;

            api.Get(Url + "Communication/GetStaffClassList", request => api.AsUser(request, user =>
                List(StaffSections(store, user, request).GroupBy(s => Store.Number(s, "cls_id"))
                    .Select(g => new JsonObject { ["cls_id"] = g.Key, ["LThree"] = Store.Text(g.First(), "Class") }))));

            api.Get(Url + "Communication/GetStaffClassSectionList", request => api.AsUser(request, user =>
                List(StaffSections(store, user, request).Select(s => new JsonObject
                {
                    ["cls_id"] = Store.Number(s, "cls_id"),
                    ["LThree"] = Store.Text(s, "Class"),
                    ["LthreeID"] = Store.Number(s, "LthreeID"),
                    ["Ltwo"] = Store.Text(s, "Section")
                }))));

            api.Get(Url + "Communication/GetClassSectionList", request => api.AsUser(request, user =>
                List(Sections(store, request).Where(s => N(request, "classId") == 0 || Store.Number(s, "cls_id") == N(request, "classId"))
                    .Select(s => new JsonObject { ["cls_id"] = Store.Number(s, "cls_id"), ["LThree"] = Store.Text(s, "Section"), ["LthreeID"] = Store.Number(s, "LthreeID") }))));

            api.Get(Url + "StaffAttendance/GetStaffList", request => api.AsUser(request, user =>
            {
                var section = N(request, "level4Id");
                var staff = store.Rows("staffClasses", ("SchoolId", Q(request, "schoolId")))
                    .Where(t => N(request, "classId") == 0 || Store.Number(t, "cls_id") == N(request, "classId"))
                    .Where(t => section == 0 || Store.Number(t, "LthreeID") == section)
                    .Select(t => Store.Number(t, "Emp_ID")).Distinct().ToList();
                return List(store.Rows("users", ("SchoolId", Q(request, "schoolId")))
                    .Where(u => Store.Flag(u, "IsTeacher") && staff.Contains(Store.Number(u, "StudentId")))
                    .Select(u => new JsonObject { ["Student_Id"] = Store.Number(u, "StudentId"), ["Student_Name"] = Store.Text(u, "StudentName"), ["Perf_Contact"] = Store.Text(u, "MobileNo") }));
            }));

            api.Get(Url + "Communication/GetStudentsFastList", request => api.AsUser(request, user =>
                List(Students(store, request).Select(Report))));

            api.Get(Url + "Communication/GetStudentsFastListByCommId", request => api.AsUser(request, user =>
            {
                var id = N(request, "CommunicationId");
                var sent = store.Rows("communications", ("communication_id", id)).Select(c => Store.Text(c, "students")).FirstOrDefault();
                var recipients = sent?.Split(',', StringSplitOptions.RemoveEmptyEntries);
                return List(Students(store, request)
                    .Where(s => recipients == null || recipients.Length == 0 || recipients.Contains(Store.Text(s, "StudentId")))
                    .Select(s =>
                    {
                        var report = Report(s);
                        var status = Status(store, id, Store.Number(s, "StudentId"));
                        report["Father_Name"] = Store.Text(s, "MobileNo");
                        report["Mother_Name"] = status == null ? "N" : Store.Text(status, "status");
                        report["Roll_No"] = status == null ? "0" : Store.Text(status, "submits");
                        if (status != null)
                        {
                            report["tDate"] = IsoDate(Store.Text(status, "tDate"));
                        }
                        return report;
                    }));
            }));

            api.Get(Url + "eCommunication/GetLearnStatus_Update", request => api.AsUser(request, user =>
            {
                var id = N(request, "communication_id");
                var student = N(request, "studentId");
                var status = Status(store, id, student);
                if (status == null || Store.Text(status, "status") == "N")
                {
                    SetStatus(store, Q(request, "schoolId"), id, student, Q(request, "status"));
                }
                store.Table("views").Add(new JsonObject
                {
                    ["SchoolId"] = Q(request, "schoolId"),
                    ["communication_id"] = id,
                    ["comm_trans_id"] = N(request, "comm_trans_id"),
                    ["StudentId"] = student,
                    ["message_Id"] = Q(request, "message_Id"),
                    ["tDate"] = Now
                });
                return Results.Text("1");
            }));
        }
    }
}
